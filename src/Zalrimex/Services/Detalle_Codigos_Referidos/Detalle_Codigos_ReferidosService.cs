namespace Zalrimex.Services.Detalle_Codigos_Referidos
{
    public interface IDetalle_Codigos_ReferidosService
    {
    }

    public class Detalle_Codigos_ReferidosService : IDetalle_Codigos_ReferidosService
    {
    }
}
