/*
 * Declares an empty service interface and an implementing class without members.
 */
namespace Zalrimex.Services.Proveedores
{
    public interface IProveedoresService
    {
    }

    public class ProveedoresService : IProveedoresService
    {
    }
}
