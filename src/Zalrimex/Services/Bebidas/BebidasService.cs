namespace Zalrimex.Services.Bebidas
{
    public interface IBebidasService
    {
    }

    public class BebidasService : IBebidasService
    {
    }
}
