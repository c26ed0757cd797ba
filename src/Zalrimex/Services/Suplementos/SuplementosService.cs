namespace Zalrimex.Services.Suplementos
{
    public interface ISuplementosService
    {
    }

    public class SuplementosService : ISuplementosService
    {
    }
}
