namespace Zalrimex.Services.Tiempo_Padecimiento
{
    public interface ITiempo_PadecimientoService
    {
    }

    public class Tiempo_PadecimientoService : ITiempo_PadecimientoService
    {
    }
}
