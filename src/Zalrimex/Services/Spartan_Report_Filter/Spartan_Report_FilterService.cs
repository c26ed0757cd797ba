namespace Zalrimex.Services.Spartan_Report_Filter
{
    public interface ISpartan_Report_FilterService
    {
    }

    public class Spartan_Report_FilterService : ISpartan_Report_FilterService
    {
    }
}
