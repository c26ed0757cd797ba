namespace Zalrimex.Services.Spartan_Method_Type
{
    public interface ISpartan_Method_TypeService
    {
    }

    public class Spartan_Method_TypeService : ISpartan_Method_TypeService
    {
    }
}
