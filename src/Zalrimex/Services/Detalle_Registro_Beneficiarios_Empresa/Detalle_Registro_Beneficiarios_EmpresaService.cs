namespace Zalrimex.Services.Detalle_Registro_Beneficiarios_Empresa
{
    public interface IDetalle_Registro_Beneficiarios_EmpresaService
    {
    }

    public class Detalle_Registro_Beneficiarios_EmpresaService : IDetalle_Registro_Beneficiarios_EmpresaService
    {
    }
}
