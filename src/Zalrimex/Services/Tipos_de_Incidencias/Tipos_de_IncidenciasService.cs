namespace Zalrimex.Services.Tipos_de_Incidencias
{
    public interface ITipos_de_IncidenciasService
    {
    }

    public class Tipos_de_IncidenciasService : ITipos_de_IncidenciasService
    {
    }
}
