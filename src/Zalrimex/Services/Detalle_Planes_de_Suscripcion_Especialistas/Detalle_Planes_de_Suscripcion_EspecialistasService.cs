/*
 * An empty interface paired with an empty class that implements it, neither having any members.
 */
namespace Zalrimex.Services.Detalle_Planes_de_Suscripcion_Especialistas
{
    public interface IDetalle_Planes_de_Suscripcion_EspecialistasService
    {
    }

    public class Detalle_Planes_de_Suscripcion_EspecialistasService : IDetalle_Planes_de_Suscripcion_EspecialistasService
    {
    }
}
