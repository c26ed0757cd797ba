/*
 * Declares a memberless service interface and an empty implementing class.
 */
namespace Zalrimex.Services.Planes_de_Suscripcion
{
    public interface IPlanes_de_SuscripcionService
    {
    }

    public class Planes_de_SuscripcionService : IPlanes_de_SuscripcionService
    {
    }
}
