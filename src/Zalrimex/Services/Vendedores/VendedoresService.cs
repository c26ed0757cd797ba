/*
 * Pairs a member-less service interface with an empty implementing class.
 */
namespace Zalrimex.Services.Vendedores
{
    public interface IVendedoresService
    {
    }

    public class VendedoresService : IVendedoresService
    {
    }
}
