namespace Zalrimex.Services.Detalle_Contratos_Empresa
{
    public interface IDetalle_Contratos_EmpresaService
    {
    }

    public class Detalle_Contratos_EmpresaService : IDetalle_Contratos_EmpresaService
    {
    }
}
