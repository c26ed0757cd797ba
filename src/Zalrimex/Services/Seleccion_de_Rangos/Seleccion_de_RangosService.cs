namespace Zalrimex.Services.Seleccion_de_Rangos
{
    public interface ISeleccion_de_RangosService
    {
    }

    public class Seleccion_de_RangosService : ISeleccion_de_RangosService
    {
    }
}
