namespace Zalrimex.Services.Tipo_de_Vigencia
{
    public interface ITipo_de_VigenciaService
    {
    }

    public class Tipo_de_VigenciaService : ITipo_de_VigenciaService
    {
    }
}
