namespace Zalrimex.Services.Estatus_por_Suscripcion
{
    public interface IEstatus_por_SuscripcionService
    {
    }

    public class Estatus_por_SuscripcionService : IEstatus_por_SuscripcionService
    {
    }
}
