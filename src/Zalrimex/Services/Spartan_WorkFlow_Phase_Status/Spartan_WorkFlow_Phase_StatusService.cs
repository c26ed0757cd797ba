namespace Zalrimex.Services.Spartan_WorkFlow_Phase_Status
{
    public interface ISpartan_WorkFlow_Phase_StatusService
    {
    }

    public class Spartan_WorkFlow_Phase_StatusService : ISpartan_WorkFlow_Phase_StatusService
    {
    }
}
