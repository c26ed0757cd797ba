namespace Zalrimex.Services.Spartan_BR_Status
{
    public interface ISpartan_BR_StatusService
    {
    }

    public class Spartan_BR_StatusService : ISpartan_BR_StatusService
    {
    }
}
