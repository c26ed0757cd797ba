namespace Zalrimex.Services.MS_Dificultad_Ejercicios
{
    public interface IMS_Dificultad_EjerciciosService
    {
    }

    public class MS_Dificultad_EjerciciosService : IMS_Dificultad_EjerciciosService
    {
    }
}
