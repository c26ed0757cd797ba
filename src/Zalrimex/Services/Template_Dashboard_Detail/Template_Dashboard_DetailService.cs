namespace Zalrimex.Services.Template_Dashboard_Detail
{
    public interface ITemplate_Dashboard_DetailService
    {
    }

    public class Template_Dashboard_DetailService : ITemplate_Dashboard_DetailService
    {
    }
}
