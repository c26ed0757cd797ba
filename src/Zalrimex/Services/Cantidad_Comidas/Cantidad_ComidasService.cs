namespace Zalrimex.Services.Cantidad_Comidas
{
    public interface ICantidad_ComidasService
    {
    }

    public class Cantidad_ComidasService : ICantidad_ComidasService
    {
    }
}
