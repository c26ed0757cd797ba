namespace Zalrimex.Services.Clasificacion_Ingredientes
{
    public interface IClasificacion_IngredientesService
    {
    }

    public class Clasificacion_IngredientesService : IClasificacion_IngredientesService
    {
    }
}
