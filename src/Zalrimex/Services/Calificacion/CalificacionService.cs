namespace Zalrimex.Services.Calificacion
{
    public interface ICalificacionService
    {
    }

    public class CalificacionService : ICalificacionService
    {
    }
}
