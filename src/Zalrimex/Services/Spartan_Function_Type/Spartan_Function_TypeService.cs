namespace Zalrimex.Services.Spartan_Function_Type
{
    public interface ISpartan_Function_TypeService
    {
    }

    public class Spartan_Function_TypeService : ISpartan_Function_TypeService
    {
    }
}
