namespace Zalrimex.Services.Calorias
{
    public interface ICaloriasService
    {
    }

    public class CaloriasService : ICaloriasService
    {
    }
}
