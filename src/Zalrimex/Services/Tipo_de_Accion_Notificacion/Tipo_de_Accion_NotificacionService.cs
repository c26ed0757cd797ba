namespace Zalrimex.Services.Tipo_de_Accion_Notificacion
{
    public interface ITipo_de_Accion_NotificacionService
    {
    }

    public class Tipo_de_Accion_NotificacionService : ITipo_de_Accion_NotificacionService
    {
    }
}
