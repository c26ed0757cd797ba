namespace Zalrimex.Services.Spartan_Event_Type
{
    public interface ISpartan_Event_TypeService
    {
    }

    public class Spartan_Event_TypeService : ISpartan_Event_TypeService
    {
    }
}
