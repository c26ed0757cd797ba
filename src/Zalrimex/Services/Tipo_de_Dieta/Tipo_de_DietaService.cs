namespace Zalrimex.Services.Tipo_de_Dieta
{
    public interface ITipo_de_DietaService
    {
    }

    public class Tipo_de_DietaService : ITipo_de_DietaService
    {
    }
}
