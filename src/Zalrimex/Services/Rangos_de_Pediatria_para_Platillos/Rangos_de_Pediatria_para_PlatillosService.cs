namespace Zalrimex.Services.Rangos_de_Pediatria_para_Platillos
{
    public interface IRangos_de_Pediatria_para_PlatillosService
    {
    }

    public class Rangos_de_Pediatria_para_PlatillosService : IRangos_de_Pediatria_para_PlatillosService
    {
    }
}
