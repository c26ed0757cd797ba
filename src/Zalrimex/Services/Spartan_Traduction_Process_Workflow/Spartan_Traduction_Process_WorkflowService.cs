namespace Zalrimex.Services.Spartan_Traduction_Process_Workflow
{
    public interface ISpartan_Traduction_Process_WorkflowService
    {
    }

    public class Spartan_Traduction_Process_WorkflowService : ISpartan_Traduction_Process_WorkflowService
    {
    }
}
