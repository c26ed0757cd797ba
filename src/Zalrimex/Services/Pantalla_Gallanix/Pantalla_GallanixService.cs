namespace Zalrimex.Services.Pantalla_Gallanix
{
    public interface IPantalla_GallanixService
    {
    }

    public class Pantalla_GallanixService : IPantalla_GallanixService
    {
    }
}
