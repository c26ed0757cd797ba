namespace Zalrimex.Services.Tipo_de_Enfoque_del_Ejercicio
{
    public interface ITipo_de_Enfoque_del_EjercicioService
    {
    }

    public class Tipo_de_Enfoque_del_EjercicioService : ITipo_de_Enfoque_del_EjercicioService
    {
    }
}
