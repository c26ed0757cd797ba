/*
 * Pairs a member-less service interface with an empty implementing class.
 */
namespace Zalrimex.Services.Tipo_de_Plan_de_Suscripcion
{
    public interface ITipo_de_Plan_de_SuscripcionService
    {
    }

    public class Tipo_de_Plan_de_SuscripcionService : ITipo_de_Plan_de_SuscripcionService
    {
    }
}
