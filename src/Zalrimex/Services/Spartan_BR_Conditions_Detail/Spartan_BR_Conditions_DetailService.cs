namespace Zalrimex.Services.Spartan_BR_Conditions_Detail
{
    public interface ISpartan_BR_Conditions_DetailService
    {
    }

    public class Spartan_BR_Conditions_DetailService : ISpartan_BR_Conditions_DetailService
    {
    }
}
