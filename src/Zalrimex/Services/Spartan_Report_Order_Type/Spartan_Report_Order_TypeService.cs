namespace Zalrimex.Services.Spartan_Report_Order_Type
{
    public interface ISpartan_Report_Order_TypeService
    {
    }

    public class Spartan_Report_Order_TypeService : ISpartan_Report_Order_TypeService
    {
    }
}
