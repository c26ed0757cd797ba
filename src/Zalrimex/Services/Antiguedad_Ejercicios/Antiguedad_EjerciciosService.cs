namespace Zalrimex.Services.Antiguedad_Ejercicios
{
    public interface IAntiguedad_EjerciciosService
    {
    }

    public class Antiguedad_EjerciciosService : IAntiguedad_EjerciciosService
    {
    }
}
