/*
 * Declares an empty service interface and an implementing class, neither of which has any members.
 */
namespace Zalrimex.Services.Solicitud_de_Cita_con_Especialista
{
    public interface ISolicitud_de_Cita_con_EspecialistaService
    {
    }

    public class Solicitud_de_Cita_con_EspecialistaService : ISolicitud_de_Cita_con_EspecialistaService
    {
    }
}
