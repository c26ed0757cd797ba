/*
 * Declares a memberless service interface and an empty class that implements it.
 */
namespace Zalrimex.Services.Rangos_Pediatria_por_Platillos
{
    public interface IRangos_Pediatria_por_PlatillosService
    {
    }

    public class Rangos_Pediatria_por_PlatillosService : IRangos_Pediatria_por_PlatillosService
    {
    }
}
