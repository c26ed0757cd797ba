namespace Zalrimex.Services.Dashboard_Status
{
    public interface IDashboard_StatusService
    {
    }

    public class Dashboard_StatusService : IDashboard_StatusService
    {
    }
}
