namespace Zalrimex.Services.Spartan_WorkFlow_Type_Flow_Control
{
    public interface ISpartan_WorkFlow_Type_Flow_ControlService
    {
    }

    public class Spartan_WorkFlow_Type_Flow_ControlService : ISpartan_WorkFlow_Type_Flow_ControlService
    {
    }
}
