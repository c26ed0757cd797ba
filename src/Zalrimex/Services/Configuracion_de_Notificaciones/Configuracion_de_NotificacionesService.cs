/*
 * Defines an empty interface together with its implementing empty class.
 */
namespace Zalrimex.Services.Configuracion_de_Notificaciones
{
    public interface IConfiguracion_de_NotificacionesService
    {
    }

    public class Configuracion_de_NotificacionesService : IConfiguracion_de_NotificacionesService
    {
    }
}
