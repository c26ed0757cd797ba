namespace Zalrimex.Services.Spartan_BR_Condition_Operator
{
    public interface ISpartan_BR_Condition_OperatorService
    {
    }

    public class Spartan_BR_Condition_OperatorService : ISpartan_BR_Condition_OperatorService
    {
    }
}
