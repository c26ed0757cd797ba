namespace Zalrimex.Services.Spartan_Transition_Event_Type
{
    public interface ISpartan_Transition_Event_TypeService
    {
    }

    public class Spartan_Transition_Event_TypeService : ISpartan_Transition_Event_TypeService
    {
    }
}
