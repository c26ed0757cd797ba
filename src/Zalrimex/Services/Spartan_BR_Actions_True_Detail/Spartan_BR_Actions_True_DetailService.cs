namespace Zalrimex.Services.Spartan_BR_Actions_True_Detail
{
    public interface ISpartan_BR_Actions_True_DetailService
    {
    }

    public class Spartan_BR_Actions_True_DetailService : ISpartan_BR_Actions_True_DetailService
    {
    }
}
