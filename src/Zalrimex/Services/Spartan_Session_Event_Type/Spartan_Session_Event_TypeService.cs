namespace Zalrimex.Services.Spartan_Session_Event_Type
{
    public interface ISpartan_Session_Event_TypeService
    {
    }

    public class Spartan_Session_Event_TypeService : ISpartan_Session_Event_TypeService
    {
    }
}
