/*
 * Declares a service interface and a class implementing it, both empty.
 */
namespace Zalrimex.Services.MS_Tiempos_de_Comida_Platillos
{
    public interface IMS_Tiempos_de_Comida_PlatillosService
    {
    }

    public class MS_Tiempos_de_Comida_PlatillosService : IMS_Tiempos_de_Comida_PlatillosService
    {
    }
}
