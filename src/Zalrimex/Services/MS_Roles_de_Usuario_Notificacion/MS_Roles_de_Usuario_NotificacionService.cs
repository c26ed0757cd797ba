namespace Zalrimex.Services.MS_Roles_de_Usuario_Notificacion
{
    public interface IMS_Roles_de_Usuario_NotificacionService
    {
    }

    public class MS_Roles_de_Usuario_NotificacionService : IMS_Roles_de_Usuario_NotificacionService
    {
    }
}
