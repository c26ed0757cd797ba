namespace Zalrimex.Services.Spartan_WorkFlow
{
    public interface ISpartan_WorkFlowService
    {
    }

    public class Spartan_WorkFlowService : ISpartan_WorkFlowService
    {
    }
}
