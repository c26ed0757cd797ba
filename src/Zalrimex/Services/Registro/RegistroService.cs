namespace Zalrimex.Services.Registro
{
    public interface IRegistroService
    {
    }

    public class RegistroService : IRegistroService
    {
    }
}
