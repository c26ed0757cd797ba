namespace Zalrimex.Services.Spartan_Function_Event
{
    public interface ISpartan_Function_EventService
    {
    }

    public class Spartan_Function_EventService : ISpartan_Function_EventService
    {
    }
}
