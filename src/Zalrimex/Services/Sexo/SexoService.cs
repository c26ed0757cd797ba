namespace Zalrimex.Services.Sexo
{
    public interface ISexoService
    {
    }

    public class SexoService : ISexoService
    {
    }
}
