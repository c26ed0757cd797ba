/*
 * Defines an empty service interface and an empty class that implements it.
 */
namespace Zalrimex.Services.Detalle_Suscripciones_Empresa
{
    public interface IDetalle_Suscripciones_EmpresaService
    {
    }

    public class Detalle_Suscripciones_EmpresaService : IDetalle_Suscripciones_EmpresaService
    {
    }
}
