/*
 * Declares an empty service interface along with its implementing class.
 */
namespace Zalrimex.Services.Dashboard_Editor
{
    public interface IDashboard_EditorService
    {
    }

    public class Dashboard_EditorService : IDashboard_EditorService
    {
    }
}
