namespace Zalrimex.Services.Spartan_BR_Action_Param_Type
{
    public interface ISpartan_BR_Action_Param_TypeService
    {
    }

    public class Spartan_BR_Action_Param_TypeService : ISpartan_BR_Action_Param_TypeService
    {
    }
}
