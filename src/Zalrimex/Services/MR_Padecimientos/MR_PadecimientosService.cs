namespace Zalrimex.Services.MR_Padecimientos
{
    public interface IMR_PadecimientosService
    {
    }

    public class MR_PadecimientosService : IMR_PadecimientosService
    {
    }
}
