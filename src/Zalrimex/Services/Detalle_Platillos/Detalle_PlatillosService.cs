namespace Zalrimex.Services.Detalle_Platillos
{
    public interface IDetalle_PlatillosService
    {
    }

    public class Detalle_PlatillosService : IDetalle_PlatillosService
    {
    }
}
