namespace Zalrimex.Services.Tipo_de_Ejercicio_Rutina
{
    public interface ITipo_de_Ejercicio_RutinaService
    {
    }

    public class Tipo_de_Ejercicio_RutinaService : ITipo_de_Ejercicio_RutinaService
    {
    }
}
