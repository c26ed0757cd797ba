namespace Zalrimex.Services.Spartan_Report_Permission_Type
{
    public interface ISpartan_Report_Permission_TypeService
    {
    }

    public class Spartan_Report_Permission_TypeService : ISpartan_Report_Permission_TypeService
    {
    }
}
