/*
 * Declares a service interface and an implementing class, both without members.
 */
namespace Zalrimex.Services.Spartan_Security_Log
{
    public interface ISpartan_Security_LogService
    {
    }

    public class Spartan_Security_LogService : ISpartan_Security_LogService
    {
    }
}
