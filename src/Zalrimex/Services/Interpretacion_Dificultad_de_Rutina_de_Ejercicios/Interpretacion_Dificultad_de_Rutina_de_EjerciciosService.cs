/*
 * Declares an empty interface and a class implementing it, and neither has members, constructors
 * or state.
 */
namespace Zalrimex.Services.Interpretacion_Dificultad_de_Rutina_de_Ejercicios
{
    public interface IInterpretacion_Dificultad_de_Rutina_de_EjerciciosService
    {
    }

    public class Interpretacion_Dificultad_de_Rutina_de_EjerciciosService : IInterpretacion_Dificultad_de_Rutina_de_EjerciciosService
    {
    }
}
