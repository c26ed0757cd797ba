namespace Zalrimex.Services.Spartan_User_Role_Status
{
    public interface ISpartan_User_Role_StatusService
    {
    }

    public class Spartan_User_Role_StatusService : ISpartan_User_Role_StatusService
    {
    }
}
