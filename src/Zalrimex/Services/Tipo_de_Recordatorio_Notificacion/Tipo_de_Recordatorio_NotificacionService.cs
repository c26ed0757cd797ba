namespace Zalrimex.Services.Tipo_de_Recordatorio_Notificacion
{
    public interface ITipo_de_Recordatorio_NotificacionService
    {
    }

    public class Tipo_de_Recordatorio_NotificacionService : ITipo_de_Recordatorio_NotificacionService
    {
    }
}
