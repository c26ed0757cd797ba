namespace Zalrimex.Services.Detalle_Antecedentes_Familiares
{
    public interface IDetalle_Antecedentes_FamiliaresService
    {
    }

    public class Detalle_Antecedentes_FamiliaresService : IDetalle_Antecedentes_FamiliaresService
    {
    }
}
