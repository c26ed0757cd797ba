namespace Zalrimex.Services.MS_Equipamiento_para_Ejercicios
{
    public interface IMS_Equipamiento_para_EjerciciosService
    {
    }

    public class MS_Equipamiento_para_EjerciciosService : IMS_Equipamiento_para_EjerciciosService
    {
    }
}
