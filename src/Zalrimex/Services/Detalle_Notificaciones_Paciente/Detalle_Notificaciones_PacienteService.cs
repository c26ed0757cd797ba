namespace Zalrimex.Services.Detalle_Notificaciones_Paciente
{
    public interface IDetalle_Notificaciones_PacienteService
    {
    }

    public class Detalle_Notificaciones_PacienteService : IDetalle_Notificaciones_PacienteService
    {
    }
}
