namespace Zalrimex.Services.Genero_Ejercicios
{
    public interface IGenero_EjerciciosService
    {
    }

    public class Genero_EjerciciosService : IGenero_EjerciciosService
    {
    }
}
