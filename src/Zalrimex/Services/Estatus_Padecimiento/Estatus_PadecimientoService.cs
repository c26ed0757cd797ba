namespace Zalrimex.Services.Estatus_Padecimiento
{
    public interface IEstatus_PadecimientoService
    {
    }

    public class Estatus_PadecimientoService : IEstatus_PadecimientoService
    {
    }
}
