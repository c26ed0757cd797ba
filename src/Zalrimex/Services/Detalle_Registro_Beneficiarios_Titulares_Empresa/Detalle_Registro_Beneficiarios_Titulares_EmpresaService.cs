/*
 * Declares an empty service interface and an empty class implementing it; neither holds state or
 * behavior.
 */
namespace Zalrimex.Services.Detalle_Registro_Beneficiarios_Titulares_Empresa
{
    public interface IDetalle_Registro_Beneficiarios_Titulares_EmpresaService
    {
    }

    public class Detalle_Registro_Beneficiarios_Titulares_EmpresaService : IDetalle_Registro_Beneficiarios_Titulares_EmpresaService
    {
    }
}
