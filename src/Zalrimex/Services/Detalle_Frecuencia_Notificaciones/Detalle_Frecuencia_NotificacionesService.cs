namespace Zalrimex.Services.Detalle_Frecuencia_Notificaciones
{
    public interface IDetalle_Frecuencia_NotificacionesService
    {
    }

    public class Detalle_Frecuencia_NotificacionesService : IDetalle_Frecuencia_NotificacionesService
    {
    }
}
