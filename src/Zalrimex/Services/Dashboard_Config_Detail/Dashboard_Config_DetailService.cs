/*
 * Declares an empty interface and a class that implements it.
 */
namespace Zalrimex.Services.Dashboard_Config_Detail
{
    public interface IDashboard_Config_DetailService
    {
    }

    public class Dashboard_Config_DetailService : IDashboard_Config_DetailService
    {
    }
}
