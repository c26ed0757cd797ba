namespace Zalrimex.Services.Spartan_User_Role
{
    public interface ISpartan_User_RoleService
    {
    }

    public class Spartan_User_RoleService : ISpartan_User_RoleService
    {
    }
}
