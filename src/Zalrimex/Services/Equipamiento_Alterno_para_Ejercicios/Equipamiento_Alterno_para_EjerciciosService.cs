/*
 * Pairs an empty service interface with an empty class that implements it.
 */
namespace Zalrimex.Services.Equipamiento_Alterno_para_Ejercicios
{
    public interface IEquipamiento_Alterno_para_EjerciciosService
    {
    }

    public class Equipamiento_Alterno_para_EjerciciosService : IEquipamiento_Alterno_para_EjerciciosService
    {
    }
}
