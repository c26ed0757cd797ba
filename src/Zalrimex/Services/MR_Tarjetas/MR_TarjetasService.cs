/*
 * An empty interface with an empty class implementing it.
 */
namespace Zalrimex.Services.MR_Tarjetas
{
    public interface IMR_TarjetasService
    {
    }

    public class MR_TarjetasService : IMR_TarjetasService
    {
    }
}
