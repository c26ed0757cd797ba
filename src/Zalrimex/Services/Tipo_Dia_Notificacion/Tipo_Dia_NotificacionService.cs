namespace Zalrimex.Services.Tipo_Dia_Notificacion
{
    public interface ITipo_Dia_NotificacionService
    {
    }

    public class Tipo_Dia_NotificacionService : ITipo_Dia_NotificacionService
    {
    }
}
