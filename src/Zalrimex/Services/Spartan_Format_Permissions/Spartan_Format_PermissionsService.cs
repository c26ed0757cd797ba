namespace Zalrimex.Services.Spartan_Format_Permissions
{
    public interface ISpartan_Format_PermissionsService
    {
    }

    public class Spartan_Format_PermissionsService : ISpartan_Format_PermissionsService
    {
    }
}
