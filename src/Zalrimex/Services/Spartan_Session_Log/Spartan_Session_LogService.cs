namespace Zalrimex.Services.Spartan_Session_Log
{
    public interface ISpartan_Session_LogService
    {
    }

    public class Spartan_Session_LogService : ISpartan_Session_LogService
    {
    }
}
