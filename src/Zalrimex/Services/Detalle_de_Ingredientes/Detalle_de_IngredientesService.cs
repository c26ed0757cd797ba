/*
 * Holds a member-less service interface and a member-less class implementing it.
 */
namespace Zalrimex.Services.Detalle_de_Ingredientes
{
    public interface IDetalle_de_IngredientesService
    {
    }

    public class Detalle_de_IngredientesService : IDetalle_de_IngredientesService
    {
    }
}
