namespace Zalrimex.Services.Padecimientos
{
    public interface IPadecimientosService
    {
    }

    public class PadecimientosService : IPadecimientosService
    {
    }
}
