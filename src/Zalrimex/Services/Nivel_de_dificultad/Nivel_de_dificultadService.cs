namespace Zalrimex.Services.Nivel_de_dificultad
{
    public interface INivel_de_dificultadService
    {
    }

    public class Nivel_de_dificultadService : INivel_de_dificultadService
    {
    }
}
