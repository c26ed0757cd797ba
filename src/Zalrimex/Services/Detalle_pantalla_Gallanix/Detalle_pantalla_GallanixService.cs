namespace Zalrimex.Services.Detalle_pantalla_Gallanix
{
    public interface IDetalle_pantalla_GallanixService
    {
    }

    public class Detalle_pantalla_GallanixService : IDetalle_pantalla_GallanixService
    {
    }
}
