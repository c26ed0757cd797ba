namespace Zalrimex.Services.Dificultad_de_platillos
{
    public interface IDificultad_de_platillosService
    {
    }

    public class Dificultad_de_platillosService : IDificultad_de_platillosService
    {
    }
}
