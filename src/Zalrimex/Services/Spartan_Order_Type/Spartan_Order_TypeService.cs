namespace Zalrimex.Services.Spartan_Order_Type
{
    public interface ISpartan_Order_TypeService
    {
    }

    public class Spartan_Order_TypeService : ISpartan_Order_TypeService
    {
    }
}
