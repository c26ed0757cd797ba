/*
 * Declares an empty service interface and a matching class with no members.
 */
namespace Zalrimex.Services.Planes_de_Suscripcion_Especialistas
{
    public interface IPlanes_de_Suscripcion_EspecialistasService
    {
    }

    public class Planes_de_Suscripcion_EspecialistasService : IPlanes_de_Suscripcion_EspecialistasService
    {
    }
}
