namespace Zalrimex.Services.Tipo_Modificacion_Alimentos
{
    public interface ITipo_Modificacion_AlimentosService
    {
    }

    public class Tipo_Modificacion_AlimentosService : ITipo_Modificacion_AlimentosService
    {
    }
}
