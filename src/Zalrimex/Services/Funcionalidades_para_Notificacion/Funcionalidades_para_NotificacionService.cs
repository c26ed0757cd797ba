/*
 * Pairs an interface without members with an implementing class that has no members of its own.
 */
namespace Zalrimex.Services.Funcionalidades_para_Notificacion
{
    public interface IFuncionalidades_para_NotificacionService
    {
    }

    public class Funcionalidades_para_NotificacionService : IFuncionalidades_para_NotificacionService
    {
    }
}
