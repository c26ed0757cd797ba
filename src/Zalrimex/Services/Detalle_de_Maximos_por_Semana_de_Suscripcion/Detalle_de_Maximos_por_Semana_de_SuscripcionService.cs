namespace Zalrimex.Services.Detalle_de_Maximos_por_Semana_de_Suscripcion
{
    public interface IDetalle_de_Maximos_por_Semana_de_SuscripcionService
    {
    }

    public class Detalle_de_Maximos_por_Semana_de_SuscripcionService : IDetalle_de_Maximos_por_Semana_de_SuscripcionService
    {
    }
}
