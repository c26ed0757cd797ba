namespace Zalrimex.Services.MS_Caracteristicas_Platillo
{
    public interface IMS_Caracteristicas_PlatilloService
    {
    }

    public class MS_Caracteristicas_PlatilloService : IMS_Caracteristicas_PlatilloService
    {
    }
}
