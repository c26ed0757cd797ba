namespace Zalrimex.Services.Spartan_Traduction_Object_Type
{
    public interface ISpartan_Traduction_Object_TypeService
    {
    }

    public class Spartan_Traduction_Object_TypeService : ISpartan_Traduction_Object_TypeService
    {
    }
}
