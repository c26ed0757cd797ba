namespace Zalrimex.Services.Musculos
{
    public interface IMusculosService
    {
    }

    public class MusculosService : IMusculosService
    {
    }
}
