/*
 * Declares an empty service interface together with an implementing class without members.
 */
namespace Zalrimex.Services.Planes_de_Suscripcion_Proveedores
{
    public interface IPlanes_de_Suscripcion_ProveedoresService
    {
    }

    public class Planes_de_Suscripcion_ProveedoresService : IPlanes_de_Suscripcion_ProveedoresService
    {
    }
}
