namespace Zalrimex.Services.Configuracion_del_Paciente
{
    public interface IConfiguracion_del_PacienteService
    {
    }

    public class Configuracion_del_PacienteService : IConfiguracion_del_PacienteService
    {
    }
}
