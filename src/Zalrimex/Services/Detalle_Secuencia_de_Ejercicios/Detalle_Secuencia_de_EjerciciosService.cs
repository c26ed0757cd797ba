namespace Zalrimex.Services.Detalle_Secuencia_de_Ejercicios
{
    public interface IDetalle_Secuencia_de_EjerciciosService
    {
    }

    public class Detalle_Secuencia_de_EjerciciosService : IDetalle_Secuencia_de_EjerciciosService
    {
    }
}
