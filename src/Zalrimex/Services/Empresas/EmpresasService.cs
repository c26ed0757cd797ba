/*
 * Declares an empty service interface and an empty class implementing it.
 */
namespace Zalrimex.Services.Empresas
{
    public interface IEmpresasService
    {
    }

    public class EmpresasService : IEmpresasService
    {
    }
}
