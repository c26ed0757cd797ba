namespace Zalrimex.Services.Detalle_Facturacion_Vendedores
{
    public interface IDetalle_Facturacion_VendedoresService
    {
    }

    public class Detalle_Facturacion_VendedoresService : IDetalle_Facturacion_VendedoresService
    {
    }
}
