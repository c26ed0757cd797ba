namespace Zalrimex.Services.Spartan_BR_Operation_Detail
{
    public interface ISpartan_BR_Operation_DetailService
    {
    }

    public class Spartan_BR_Operation_DetailService : ISpartan_BR_Operation_DetailService
    {
    }
}
