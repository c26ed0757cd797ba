/*
 * Declares an empty service interface and a class that implements it.
 */
namespace Zalrimex.Services.Planes_de_Rutinas
{
    public interface IPlanes_de_RutinasService
    {
    }

    public class Planes_de_RutinasService : IPlanes_de_RutinasService
    {
    }
}
