namespace Zalrimex.Services.Tipo_Paciente
{
    public interface ITipo_PacienteService
    {
    }

    public class Tipo_PacienteService : ITipo_PacienteService
    {
    }
}
