namespace Zalrimex.Services.Aseguradoras
{
    public interface IAseguradorasService
    {
    }

    public class AseguradorasService : IAseguradorasService
    {
    }
}
