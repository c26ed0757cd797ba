namespace Zalrimex.Services.Spartan_BR_History
{
    public interface ISpartan_BR_HistoryService
    {
    }

    public class Spartan_BR_HistoryService : ISpartan_BR_HistoryService
    {
    }
}
