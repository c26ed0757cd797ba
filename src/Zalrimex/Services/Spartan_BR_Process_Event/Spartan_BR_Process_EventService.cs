namespace Zalrimex.Services.Spartan_BR_Process_Event
{
    public interface ISpartan_BR_Process_EventService
    {
    }

    public class Spartan_BR_Process_EventService : ISpartan_BR_Process_EventService
    {
    }
}
