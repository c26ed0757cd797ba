namespace Zalrimex.Services.Spartan_BR_Modifications_Log
{
    public interface ISpartan_BR_Modifications_LogService
    {
    }

    public class Spartan_BR_Modifications_LogService : ISpartan_BR_Modifications_LogService
    {
    }
}
