namespace Zalrimex.Services.Detalle_Especialistas_Pacientes
{
    public interface IDetalle_Especialistas_PacientesService
    {
    }

    public class Detalle_Especialistas_PacientesService : IDetalle_Especialistas_PacientesService
    {
    }
}
