namespace Zalrimex.Services.Spartan_BR_Testing
{
    public interface ISpartan_BR_TestingService
    {
    }

    public class Spartan_BR_TestingService : ISpartan_BR_TestingService
    {
    }
}
