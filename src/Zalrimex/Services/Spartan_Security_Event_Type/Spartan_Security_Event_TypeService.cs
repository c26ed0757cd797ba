/*
 * Declares an empty service interface and its empty implementing class.
 */
namespace Zalrimex.Services.Spartan_Security_Event_Type
{
    public interface ISpartan_Security_Event_TypeService
    {
    }

    public class Spartan_Security_Event_TypeService : ISpartan_Security_Event_TypeService
    {
    }
}
