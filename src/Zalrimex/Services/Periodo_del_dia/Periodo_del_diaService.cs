namespace Zalrimex.Services.Periodo_del_dia
{
    public interface IPeriodo_del_diaService
    {
    }

    public class Periodo_del_diaService : IPeriodo_del_diaService
    {
    }
}
