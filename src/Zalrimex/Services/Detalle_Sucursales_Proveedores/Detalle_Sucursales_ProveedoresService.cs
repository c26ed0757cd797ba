namespace Zalrimex.Services.Detalle_Sucursales_Proveedores
{
    public interface IDetalle_Sucursales_ProveedoresService
    {
    }

    public class Detalle_Sucursales_ProveedoresService : IDetalle_Sucursales_ProveedoresService
    {
    }
}
