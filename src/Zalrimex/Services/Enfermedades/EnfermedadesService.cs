namespace Zalrimex.Services.Enfermedades
{
    public interface IEnfermedadesService
    {
    }

    public class EnfermedadesService : IEnfermedadesService
    {
    }
}
