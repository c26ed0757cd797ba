namespace Zalrimex.Services.Detalle_Pagos_Paciente
{
    public interface IDetalle_Pagos_PacienteService
    {
    }

    public class Detalle_Pagos_PacienteService : IDetalle_Pagos_PacienteService
    {
    }
}
