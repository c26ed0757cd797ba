namespace Zalrimex.Services.Estatus_Paciente
{
    public interface IEstatus_PacienteService
    {
    }

    public class Estatus_PacienteService : IEstatus_PacienteService
    {
    }
}
