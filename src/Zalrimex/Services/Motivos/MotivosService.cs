namespace Zalrimex.Services.Motivos
{
    public interface IMotivosService
    {
    }

    public class MotivosService : IMotivosService
    {
    }
}
