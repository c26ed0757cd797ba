namespace Zalrimex.Services.Spartan_Object_Type
{
    public interface ISpartan_Object_TypeService
    {
    }

    public class Spartan_Object_TypeService : ISpartan_Object_TypeService
    {
    }
}
