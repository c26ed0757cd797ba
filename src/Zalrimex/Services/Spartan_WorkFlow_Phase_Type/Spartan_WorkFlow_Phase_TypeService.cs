namespace Zalrimex.Services.Spartan_WorkFlow_Phase_Type
{
    public interface ISpartan_WorkFlow_Phase_TypeService
    {
    }

    public class Spartan_WorkFlow_Phase_TypeService : ISpartan_WorkFlow_Phase_TypeService
    {
    }
}
