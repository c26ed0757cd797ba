/*
 * Declares an empty service interface and a class that implements it, with no members in either.
 */
namespace Zalrimex.Services.Secuencia_de_Ejercicios_en_Rutinas
{
    public interface ISecuencia_de_Ejercicios_en_RutinasService
    {
    }

    public class Secuencia_de_Ejercicios_en_RutinasService : ISecuencia_de_Ejercicios_en_RutinasService
    {
    }
}
