namespace Zalrimex.Services.Resultados_IMC
{
    public interface IResultados_IMCService
    {
    }

    public class Resultados_IMCService : IResultados_IMCService
    {
    }
}
