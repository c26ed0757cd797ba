namespace Zalrimex.Services.Detalle_Pagos_Empresa
{
    public interface IDetalle_Pagos_EmpresaService
    {
    }

    public class Detalle_Pagos_EmpresaService : IDetalle_Pagos_EmpresaService
    {
    }
}
