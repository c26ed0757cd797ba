namespace Zalrimex.Services.Tipo_de_Rutina
{
    public interface ITipo_de_RutinaService
    {
    }

    public class Tipo_de_RutinaService : ITipo_de_RutinaService
    {
    }
}
