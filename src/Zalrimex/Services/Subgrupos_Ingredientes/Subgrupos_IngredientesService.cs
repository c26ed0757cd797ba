namespace Zalrimex.Services.Subgrupos_Ingredientes
{
    public interface ISubgrupos_IngredientesService
    {
    }

    public class Subgrupos_IngredientesService : ISubgrupos_IngredientesService
    {
    }
}
