namespace Zalrimex.Services.Caracteristicas_platillo
{
    public interface ICaracteristicas_platilloService
    {
    }

    public class Caracteristicas_platilloService : ICaracteristicas_platilloService
    {
    }
}
