/*
 * Declares an empty service interface and its empty implementing class.
 */
namespace Zalrimex.Services.Codigos_de_Descuento
{
    public interface ICodigos_de_DescuentoService
    {
    }

    public class Codigos_de_DescuentoService : ICodigos_de_DescuentoService
    {
    }
}
