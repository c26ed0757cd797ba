namespace Zalrimex.Services.Indicadores_Consultas
{
    public interface IIndicadores_ConsultasService
    {
    }

    public class Indicadores_ConsultasService : IIndicadores_ConsultasService
    {
    }
}
