namespace Zalrimex.Services.Estado
{
    public interface IEstadoService
    {
    }

    public class EstadoService : IEstadoService
    {
    }
}
