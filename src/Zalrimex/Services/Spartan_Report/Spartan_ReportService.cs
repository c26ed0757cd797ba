namespace Zalrimex.Services.Spartan_Report
{
    public interface ISpartan_ReportService
    {
    }

    public class Spartan_ReportService : ISpartan_ReportService
    {
    }
}
