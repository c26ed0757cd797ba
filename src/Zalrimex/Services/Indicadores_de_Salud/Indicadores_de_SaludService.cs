namespace Zalrimex.Services.Indicadores_de_Salud
{
    public interface IIndicadores_de_SaludService
    {
    }

    public class Indicadores_de_SaludService : IIndicadores_de_SaludService
    {
    }
}
