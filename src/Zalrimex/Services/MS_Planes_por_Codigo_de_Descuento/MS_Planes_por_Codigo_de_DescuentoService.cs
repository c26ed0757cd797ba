/*
 * Declares a service interface and its implementing class, neither of which has members.
 */
namespace Zalrimex.Services.MS_Planes_por_Codigo_de_Descuento
{
    public interface IMS_Planes_por_Codigo_de_DescuentoService
    {
    }

    public class MS_Planes_por_Codigo_de_DescuentoService : IMS_Planes_por_Codigo_de_DescuentoService
    {
    }
}
