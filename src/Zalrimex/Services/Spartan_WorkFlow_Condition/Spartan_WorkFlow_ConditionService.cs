namespace Zalrimex.Services.Spartan_WorkFlow_Condition
{
    public interface ISpartan_WorkFlow_ConditionService
    {
    }

    public class Spartan_WorkFlow_ConditionService : ISpartan_WorkFlow_ConditionService
    {
    }
}
