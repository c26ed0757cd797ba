namespace Zalrimex.Services.Spartan_BR_Process_Event_Detail
{
    public interface ISpartan_BR_Process_Event_DetailService
    {
    }

    public class Spartan_BR_Process_Event_DetailService : ISpartan_BR_Process_Event_DetailService
    {
    }
}
