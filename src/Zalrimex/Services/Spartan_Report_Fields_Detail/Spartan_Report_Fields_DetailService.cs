namespace Zalrimex.Services.Spartan_Report_Fields_Detail
{
    public interface ISpartan_Report_Fields_DetailService
    {
    }

    public class Spartan_Report_Fields_DetailService : ISpartan_Report_Fields_DetailService
    {
    }
}
