namespace Zalrimex.Services.Tipo_Frecuencia_Notificacion
{
    public interface ITipo_Frecuencia_NotificacionService
    {
    }

    public class Tipo_Frecuencia_NotificacionService : ITipo_Frecuencia_NotificacionService
    {
    }
}
