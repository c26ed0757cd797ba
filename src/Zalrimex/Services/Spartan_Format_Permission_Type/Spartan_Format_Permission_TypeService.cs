namespace Zalrimex.Services.Spartan_Format_Permission_Type
{
    public interface ISpartan_Format_Permission_TypeService
    {
    }

    public class Spartan_Format_Permission_TypeService : ISpartan_Format_Permission_TypeService
    {
    }
}
