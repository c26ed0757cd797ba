namespace Zalrimex.Services.Spartan_WorkFlow_Condition_Operator
{
    public interface ISpartan_WorkFlow_Condition_OperatorService
    {
    }

    public class Spartan_WorkFlow_Condition_OperatorService : ISpartan_WorkFlow_Condition_OperatorService
    {
    }
}
