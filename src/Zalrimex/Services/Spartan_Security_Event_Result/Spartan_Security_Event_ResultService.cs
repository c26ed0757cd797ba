/*
 * Pairs an empty service interface with an empty class that implements it.
 */
namespace Zalrimex.Services.Spartan_Security_Event_Result
{
    public interface ISpartan_Security_Event_ResultService
    {
    }

    public class Spartan_Security_Event_ResultService : ISpartan_Security_Event_ResultService
    {
    }
}
