namespace Zalrimex.Services.Spartan_BR_Action_Result
{
    public interface ISpartan_BR_Action_ResultService
    {
    }

    public class Spartan_BR_Action_ResultService : ISpartan_BR_Action_ResultService
    {
    }
}
