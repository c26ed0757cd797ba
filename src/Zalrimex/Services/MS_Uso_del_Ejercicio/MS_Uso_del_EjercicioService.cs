namespace Zalrimex.Services.MS_Uso_del_Ejercicio
{
    public interface IMS_Uso_del_EjercicioService
    {
    }

    public class MS_Uso_del_EjercicioService : IMS_Uso_del_EjercicioService
    {
    }
}
