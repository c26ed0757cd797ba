namespace Zalrimex.Services.Rutinas
{
    public interface IRutinasService
    {
    }

    public class RutinasService : IRutinasService
    {
    }
}
