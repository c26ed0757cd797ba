namespace Zalrimex.Services.Spartan_User_Alert_Type
{
    public interface ISpartan_User_Alert_TypeService
    {
    }

    public class Spartan_User_Alert_TypeService : ISpartan_User_Alert_TypeService
    {
    }
}
