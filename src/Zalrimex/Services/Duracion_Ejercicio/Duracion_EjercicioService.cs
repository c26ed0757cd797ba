namespace Zalrimex.Services.Duracion_Ejercicio
{
    public interface IDuracion_EjercicioService
    {
    }

    public class Duracion_EjercicioService : IDuracion_EjercicioService
    {
    }
}
