namespace Zalrimex.Services.Spartan_BR_Actions_False_Detail
{
    public interface ISpartan_BR_Actions_False_DetailService
    {
    }

    public class Spartan_BR_Actions_False_DetailService : ISpartan_BR_Actions_False_DetailService
    {
    }
}
