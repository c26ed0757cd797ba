/*
 * Declares an empty interface and an empty class that implements it.
 */
namespace Zalrimex.Services.Tiempos_de_Comida
{
    public interface ITiempos_de_ComidaService
    {
    }

    public class Tiempos_de_ComidaService : ITiempos_de_ComidaService
    {
    }
}
