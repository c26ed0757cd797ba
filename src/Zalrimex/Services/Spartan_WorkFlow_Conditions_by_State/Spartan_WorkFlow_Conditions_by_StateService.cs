namespace Zalrimex.Services.Spartan_WorkFlow_Conditions_by_State
{
    public interface ISpartan_WorkFlow_Conditions_by_StateService
    {
    }

    public class Spartan_WorkFlow_Conditions_by_StateService : ISpartan_WorkFlow_Conditions_by_StateService
    {
    }
}
