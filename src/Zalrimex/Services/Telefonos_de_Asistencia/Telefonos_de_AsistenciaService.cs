namespace Zalrimex.Services.Telefonos_de_Asistencia
{
    public interface ITelefonos_de_AsistenciaService
    {
    }

    public class Telefonos_de_AsistenciaService : ITelefonos_de_AsistenciaService
    {
    }
}
