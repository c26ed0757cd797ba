namespace Zalrimex.Services.Estatus_Ingredientes
{
    public interface IEstatus_IngredientesService
    {
    }

    public class Estatus_IngredientesService : IEstatus_IngredientesService
    {
    }
}
