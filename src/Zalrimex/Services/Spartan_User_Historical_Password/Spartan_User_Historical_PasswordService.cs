namespace Zalrimex.Services.Spartan_User_Historical_Password
{
    public interface ISpartan_User_Historical_PasswordService
    {
    }

    public class Spartan_User_Historical_PasswordService : ISpartan_User_Historical_PasswordService
    {
    }
}
