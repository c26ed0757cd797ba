namespace Zalrimex.Services.Objetivos
{
    public interface IObjetivosService
    {
    }

    public class ObjetivosService : IObjetivosService
    {
    }
}
