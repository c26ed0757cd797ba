/*
 * Pairs a member-less service interface with an empty implementing class.
 */
namespace Zalrimex.Services.Unidades_de_Medida
{
    public interface IUnidades_de_MedidaService
    {
    }

    public class Unidades_de_MedidaService : IUnidades_de_MedidaService
    {
    }
}
