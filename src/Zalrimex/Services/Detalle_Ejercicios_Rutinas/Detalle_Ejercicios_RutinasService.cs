namespace Zalrimex.Services.Detalle_Ejercicios_Rutinas
{
    public interface IDetalle_Ejercicios_RutinasService
    {
    }

    public class Detalle_Ejercicios_RutinasService : IDetalle_Ejercicios_RutinasService
    {
    }
}
