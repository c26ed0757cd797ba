namespace Zalrimex.Services.Spartan_BR_Operation
{
    public interface ISpartan_BR_OperationService
    {
    }

    public class Spartan_BR_OperationService : ISpartan_BR_OperationService
    {
    }
}
