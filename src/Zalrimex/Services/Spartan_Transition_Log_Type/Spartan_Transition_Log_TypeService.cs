namespace Zalrimex.Services.Spartan_Transition_Log_Type
{
    public interface ISpartan_Transition_Log_TypeService
    {
    }

    public class Spartan_Transition_Log_TypeService : ISpartan_Transition_Log_TypeService
    {
    }
}
