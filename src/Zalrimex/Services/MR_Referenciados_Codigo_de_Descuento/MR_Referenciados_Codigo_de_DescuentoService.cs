/*
 * Declares a memberless interface and a class implementing it with no state.
 */
namespace Zalrimex.Services.MR_Referenciados_Codigo_de_Descuento
{
    public interface IMR_Referenciados_Codigo_de_DescuentoService
    {
    }

    public class MR_Referenciados_Codigo_de_DescuentoService : IMR_Referenciados_Codigo_de_DescuentoService
    {
    }
}
