namespace Zalrimex.Services.GeneratePDF
{
    public interface IGeneratePDFService
    {
    }

    public class GeneratePDFService : IGeneratePDFService
    {
    }
}
