namespace Zalrimex.Services.Spartan_Report_Format
{
    public interface ISpartan_Report_FormatService
    {
    }

    public class Spartan_Report_FormatService : ISpartan_Report_FormatService
    {
    }
}
