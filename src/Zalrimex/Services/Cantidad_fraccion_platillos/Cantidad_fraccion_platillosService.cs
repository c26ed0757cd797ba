namespace Zalrimex.Services.Cantidad_fraccion_platillos
{
    public interface ICantidad_fraccion_platillosService
    {
    }

    public class Cantidad_fraccion_platillosService : ICantidad_fraccion_platillosService
    {
    }
}
