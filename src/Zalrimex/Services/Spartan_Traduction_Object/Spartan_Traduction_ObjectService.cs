namespace Zalrimex.Services.Spartan_Traduction_Object
{
    public interface ISpartan_Traduction_ObjectService
    {
    }

    public class Spartan_Traduction_ObjectService : ISpartan_Traduction_ObjectService
    {
    }
}
