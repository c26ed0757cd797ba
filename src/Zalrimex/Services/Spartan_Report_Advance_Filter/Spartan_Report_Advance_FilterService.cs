namespace Zalrimex.Services.Spartan_Report_Advance_Filter
{
    public interface ISpartan_Report_Advance_FilterService
    {
    }

    public class Spartan_Report_Advance_FilterService : ISpartan_Report_Advance_FilterService
    {
    }
}
