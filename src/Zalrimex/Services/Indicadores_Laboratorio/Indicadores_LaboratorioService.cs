namespace Zalrimex.Services.Indicadores_Laboratorio
{
    public interface IIndicadores_LaboratorioService
    {
    }

    public class Indicadores_LaboratorioService : IIndicadores_LaboratorioService
    {
    }
}
