namespace Zalrimex.Services.Spartan_Module_Status
{
    public interface ISpartan_Module_StatusService
    {
    }

    public class Spartan_Module_StatusService : ISpartan_Module_StatusService
    {
    }
}
