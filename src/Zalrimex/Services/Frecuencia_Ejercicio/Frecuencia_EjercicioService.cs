namespace Zalrimex.Services.Frecuencia_Ejercicio
{
    public interface IFrecuencia_EjercicioService
    {
    }

    public class Frecuencia_EjercicioService : IFrecuencia_EjercicioService
    {
    }
}
