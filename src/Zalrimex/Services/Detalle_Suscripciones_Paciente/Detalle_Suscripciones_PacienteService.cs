namespace Zalrimex.Services.Detalle_Suscripciones_Paciente
{
    public interface IDetalle_Suscripciones_PacienteService
    {
    }

    public class Detalle_Suscripciones_PacienteService : IDetalle_Suscripciones_PacienteService
    {
    }
}
