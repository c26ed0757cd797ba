namespace Zalrimex.Services.Ejercicios
{
    public interface IEjerciciosService
    {
    }

    public class EjerciciosService : IEjerciciosService
    {
    }
}
