namespace Zalrimex.Services.Equipamiento_para_Ejercicios
{
    public interface IEquipamiento_para_EjerciciosService
    {
    }

    public class Equipamiento_para_EjerciciosService : IEquipamiento_para_EjerciciosService
    {
    }
}
