/*
 * Declares an empty interface and a memberless class that implements it.
 */
namespace Zalrimex.Services.MR_Detalle_Platillo
{
    public interface IMR_Detalle_PlatilloService
    {
    }

    public class MR_Detalle_PlatilloService : IMR_Detalle_PlatilloService
    {
    }
}
