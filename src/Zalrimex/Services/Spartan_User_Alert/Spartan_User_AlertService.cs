namespace Zalrimex.Services.Spartan_User_Alert
{
    public interface ISpartan_User_AlertService
    {
    }

    public class Spartan_User_AlertService : ISpartan_User_AlertService
    {
    }
}
