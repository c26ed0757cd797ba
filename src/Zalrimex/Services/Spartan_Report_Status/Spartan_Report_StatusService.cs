namespace Zalrimex.Services.Spartan_Report_Status
{
    public interface ISpartan_Report_StatusService
    {
    }

    public class Spartan_Report_StatusService : ISpartan_Report_StatusService
    {
    }
}
