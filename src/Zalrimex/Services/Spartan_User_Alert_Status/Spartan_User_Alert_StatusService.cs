namespace Zalrimex.Services.Spartan_User_Alert_Status
{
    public interface ISpartan_User_Alert_StatusService
    {
    }

    public class Spartan_User_Alert_StatusService : ISpartan_User_Alert_StatusService
    {
    }
}
