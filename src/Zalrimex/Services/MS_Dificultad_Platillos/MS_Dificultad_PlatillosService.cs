namespace Zalrimex.Services.MS_Dificultad_Platillos
{
    public interface IMS_Dificultad_PlatillosService
    {
    }

    public class MS_Dificultad_PlatillosService : IMS_Dificultad_PlatillosService
    {
    }
}
