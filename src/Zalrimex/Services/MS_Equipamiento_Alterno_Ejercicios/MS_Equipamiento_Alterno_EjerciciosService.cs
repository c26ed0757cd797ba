/*
 * Declares a service interface and a class that implements it; neither one has any members.
 */
namespace Zalrimex.Services.MS_Equipamiento_Alterno_Ejercicios
{
    public interface IMS_Equipamiento_Alterno_EjerciciosService
    {
    }

    public class MS_Equipamiento_Alterno_EjerciciosService : IMS_Equipamiento_Alterno_EjerciciosService
    {
    }
}
