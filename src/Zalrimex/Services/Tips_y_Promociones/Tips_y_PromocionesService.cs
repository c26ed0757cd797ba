/*
 * Pairs a member-less service interface with an empty implementing class.
 */
namespace Zalrimex.Services.Tips_y_Promociones
{
    public interface ITips_y_PromocionesService
    {
    }

    public class Tips_y_PromocionesService : ITips_y_PromocionesService
    {
    }
}
