/*
 * Declares a service interface and an implementing class, both empty, so the class has no
 * behavior.
 */
namespace Zalrimex.Services.Duracion_de_Planes_de_Suscripcion
{
    public interface IDuracion_de_Planes_de_SuscripcionService
    {
    }

    public class Duracion_de_Planes_de_SuscripcionService : IDuracion_de_Planes_de_SuscripcionService
    {
    }
}
