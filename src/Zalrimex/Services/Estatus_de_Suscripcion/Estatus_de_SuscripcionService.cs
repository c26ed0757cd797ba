namespace Zalrimex.Services.Estatus_de_Suscripcion
{
    public interface IEstatus_de_SuscripcionService
    {
    }

    public class Estatus_de_SuscripcionService : IEstatus_de_SuscripcionService
    {
    }
}
