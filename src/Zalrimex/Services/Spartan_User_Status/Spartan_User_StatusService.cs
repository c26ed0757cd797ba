namespace Zalrimex.Services.Spartan_User_Status
{
    public interface ISpartan_User_StatusService
    {
    }

    public class Spartan_User_StatusService : ISpartan_User_StatusService
    {
    }
}
