/*
 * Declares an empty service interface and an empty implementing class.
 */
namespace Zalrimex.Services.Detalle_Titulos_Medicos
{
    public interface IDetalle_Titulos_MedicosService
    {
    }

    public class Detalle_Titulos_MedicosService : IDetalle_Titulos_MedicosService
    {
    }
}
