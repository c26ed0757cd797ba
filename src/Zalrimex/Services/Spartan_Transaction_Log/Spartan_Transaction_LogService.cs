namespace Zalrimex.Services.Spartan_Transaction_Log
{
    public interface ISpartan_Transaction_LogService
    {
    }

    public class Spartan_Transaction_LogService : ISpartan_Transaction_LogService
    {
    }
}
