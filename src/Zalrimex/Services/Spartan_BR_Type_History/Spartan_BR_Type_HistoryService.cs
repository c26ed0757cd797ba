namespace Zalrimex.Services.Spartan_BR_Type_History
{
    public interface ISpartan_BR_Type_HistoryService
    {
    }

    public class Spartan_BR_Type_HistoryService : ISpartan_BR_Type_HistoryService
    {
    }
}
