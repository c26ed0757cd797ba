/*
 * Contains an empty service interface and an empty class that implements it.
 */
namespace Zalrimex.Services.Detalle_de_Padecimientos
{
    public interface IDetalle_de_PadecimientosService
    {
    }

    public class Detalle_de_PadecimientosService : IDetalle_de_PadecimientosService
    {
    }
}
