namespace Zalrimex.Services.Spartan_BR_Action
{
    public interface ISpartan_BR_ActionService
    {
    }

    public class Spartan_BR_ActionService : ISpartan_BR_ActionService
    {
    }
}
