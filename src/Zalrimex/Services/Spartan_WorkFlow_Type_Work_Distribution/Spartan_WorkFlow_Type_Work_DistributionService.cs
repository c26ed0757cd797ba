namespace Zalrimex.Services.Spartan_WorkFlow_Type_Work_Distribution
{
    public interface ISpartan_WorkFlow_Type_Work_DistributionService
    {
    }

    public class Spartan_WorkFlow_Type_Work_DistributionService : ISpartan_WorkFlow_Type_Work_DistributionService
    {
    }
}
