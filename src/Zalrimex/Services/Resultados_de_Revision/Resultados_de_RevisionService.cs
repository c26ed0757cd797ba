namespace Zalrimex.Services.Resultados_de_Revision
{
    public interface IResultados_de_RevisionService
    {
    }

    public class Resultados_de_RevisionService : IResultados_de_RevisionService
    {
    }
}
