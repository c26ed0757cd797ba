namespace Zalrimex.Services.Sustancias
{
    public interface ISustanciasService
    {
    }

    public class SustanciasService : ISustanciasService
    {
    }
}
