namespace Zalrimex.Services.Detalle_Caracteristicas_Ingrediente
{
    public interface IDetalle_Caracteristicas_IngredienteService
    {
    }

    public class Detalle_Caracteristicas_IngredienteService : IDetalle_Caracteristicas_IngredienteService
    {
    }
}
