namespace Zalrimex.Services.Nivel_de_Intensidad
{
    public interface INivel_de_IntensidadService
    {
    }

    public class Nivel_de_IntensidadService : INivel_de_IntensidadService
    {
    }
}
