namespace Zalrimex.Services.MS_Padecimientos
{
    public interface IMS_PadecimientosService
    {
    }

    public class MS_PadecimientosService : IMS_PadecimientosService
    {
    }
}
