namespace Zalrimex.Services.Template_Dashboard_Editor
{
    public interface ITemplate_Dashboard_EditorService
    {
    }

    public class Template_Dashboard_EditorService : ITemplate_Dashboard_EditorService
    {
    }
}
