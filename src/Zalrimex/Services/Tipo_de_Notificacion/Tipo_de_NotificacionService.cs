namespace Zalrimex.Services.Tipo_de_Notificacion
{
    public interface ITipo_de_NotificacionService
    {
    }

    public class Tipo_de_NotificacionService : ITipo_de_NotificacionService
    {
    }
}
