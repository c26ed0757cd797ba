namespace Zalrimex.Services.Ingredientes
{
    public interface IIngredientesService
    {
    }

    public class IngredientesService : IIngredientesService
    {
    }
}
