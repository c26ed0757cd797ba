namespace Zalrimex.Services.Detalle_Preferencia_Bebidas
{
    public interface IDetalle_Preferencia_BebidasService
    {
    }

    public class Detalle_Preferencia_BebidasService : IDetalle_Preferencia_BebidasService
    {
    }
}
