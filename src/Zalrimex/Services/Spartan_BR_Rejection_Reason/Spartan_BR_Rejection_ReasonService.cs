namespace Zalrimex.Services.Spartan_BR_Rejection_Reason
{
    public interface ISpartan_BR_Rejection_ReasonService
    {
    }

    public class Spartan_BR_Rejection_ReasonService : ISpartan_BR_Rejection_ReasonService
    {
    }
}
