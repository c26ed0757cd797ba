/*
 * Declares a service interface and an implementing class that both have no members, so the class
 * carries no state.
 */
namespace Zalrimex.Services.Detalle_Suscripcion_Red_de_Especialistas_Proveedores
{
    public interface IDetalle_Suscripcion_Red_de_Especialistas_ProveedoresService
    {
    }

    public class Detalle_Suscripcion_Red_de_Especialistas_ProveedoresService : IDetalle_Suscripcion_Red_de_Especialistas_ProveedoresService
    {
    }
}
