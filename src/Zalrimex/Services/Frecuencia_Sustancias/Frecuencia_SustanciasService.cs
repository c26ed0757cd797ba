namespace Zalrimex.Services.Frecuencia_Sustancias
{
    public interface IFrecuencia_SustanciasService
    {
    }

    public class Frecuencia_SustanciasService : IFrecuencia_SustanciasService
    {
    }
}
