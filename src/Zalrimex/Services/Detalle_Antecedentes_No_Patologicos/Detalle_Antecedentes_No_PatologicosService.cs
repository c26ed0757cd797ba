namespace Zalrimex.Services.Detalle_Antecedentes_No_Patologicos
{
    public interface IDetalle_Antecedentes_No_PatologicosService
    {
    }

    public class Detalle_Antecedentes_No_PatologicosService : IDetalle_Antecedentes_No_PatologicosService
    {
    }
}
