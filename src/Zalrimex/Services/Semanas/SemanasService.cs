namespace Zalrimex.Services.Semanas
{
    public interface ISemanasService
    {
    }

    public class SemanasService : ISemanasService
    {
    }
}
