namespace Zalrimex.Services.Detalle_Resultados_Consultas
{
    public interface IDetalle_Resultados_ConsultasService
    {
    }

    public class Detalle_Resultados_ConsultasService : IDetalle_Resultados_ConsultasService
    {
    }
}
