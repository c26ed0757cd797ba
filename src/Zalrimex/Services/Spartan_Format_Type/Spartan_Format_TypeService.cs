namespace Zalrimex.Services.Spartan_Format_Type
{
    public interface ISpartan_Format_TypeService
    {
    }

    public class Spartan_Format_TypeService : ISpartan_Format_TypeService
    {
    }
}
