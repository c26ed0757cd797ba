/*
 * Declares an empty service interface and an empty class implementing it.
 */
namespace Zalrimex.Services.MS_Sexo_Ejercicios
{
    public interface IMS_Sexo_EjerciciosService
    {
    }

    public class MS_Sexo_EjerciciosService : IMS_Sexo_EjerciciosService
    {
    }
}
