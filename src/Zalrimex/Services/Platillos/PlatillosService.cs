namespace Zalrimex.Services.Platillos
{
    public interface IPlatillosService
    {
    }

    public class PlatillosService : IPlatillosService
    {
    }
}
