/*
 * Pairs an interface that has no members with a class implementing it, which holds nothing.
 */
namespace Zalrimex.Services.Estatus_de_Funcionalidad_para_Notificacion
{
    public interface IEstatus_de_Funcionalidad_para_NotificacionService
    {
    }

    public class Estatus_de_Funcionalidad_para_NotificacionService : IEstatus_de_Funcionalidad_para_NotificacionService
    {
    }
}
