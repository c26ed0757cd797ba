namespace Zalrimex.Services.Tipo_Ejercicio
{
    public interface ITipo_EjercicioService
    {
    }

    public class Tipo_EjercicioService : ITipo_EjercicioService
    {
    }
}
