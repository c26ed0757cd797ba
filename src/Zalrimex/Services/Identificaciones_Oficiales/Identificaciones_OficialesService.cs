namespace Zalrimex.Services.Identificaciones_Oficiales
{
    public interface IIdentificaciones_OficialesService
    {
    }

    public class Identificaciones_OficialesService : IIdentificaciones_OficialesService
    {
    }
}
