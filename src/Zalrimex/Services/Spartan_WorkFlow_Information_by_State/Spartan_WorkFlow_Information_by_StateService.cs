namespace Zalrimex.Services.Spartan_WorkFlow_Information_by_State
{
    public interface ISpartan_WorkFlow_Information_by_StateService
    {
    }

    public class Spartan_WorkFlow_Information_by_StateService : ISpartan_WorkFlow_Information_by_StateService
    {
    }
}
