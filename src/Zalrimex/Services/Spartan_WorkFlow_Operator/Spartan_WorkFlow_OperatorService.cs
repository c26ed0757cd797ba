namespace Zalrimex.Services.Spartan_WorkFlow_Operator
{
    public interface ISpartan_WorkFlow_OperatorService
    {
    }

    public class Spartan_WorkFlow_OperatorService : ISpartan_WorkFlow_OperatorService
    {
    }
}
