namespace Zalrimex.Services.Especialidades
{
    public interface IEspecialidadesService
    {
    }

    public class EspecialidadesService : IEspecialidadesService
    {
    }
}
