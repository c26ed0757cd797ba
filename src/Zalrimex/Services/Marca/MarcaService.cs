namespace Zalrimex.Services.Marca
{
    public interface IMarcaService
    {
    }

    public class MarcaService : IMarcaService
    {
    }
}
