namespace Zalrimex.Services.Operadores
{
    public interface IOperadoresService
    {
    }

    public class OperadoresService : IOperadoresService
    {
    }
}
