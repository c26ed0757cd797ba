namespace Zalrimex.Services.Pais
{
    public interface IPaisService
    {
    }

    public class PaisService : IPaisService
    {
    }
}
