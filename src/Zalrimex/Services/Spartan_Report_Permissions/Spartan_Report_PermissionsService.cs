namespace Zalrimex.Services.Spartan_Report_Permissions
{
    public interface ISpartan_Report_PermissionsService
    {
    }

    public class Spartan_Report_PermissionsService : ISpartan_Report_PermissionsService
    {
    }
}
