namespace Zalrimex.Services.Parentesco
{
    public interface IParentescoService
    {
    }

    public class ParentescoService : IParentescoService
    {
    }
}
