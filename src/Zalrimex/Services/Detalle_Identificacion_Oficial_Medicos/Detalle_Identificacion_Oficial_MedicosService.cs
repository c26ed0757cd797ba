/*
 * Declares an empty interface and a class implementing it; neither has members or state.
 */
namespace Zalrimex.Services.Detalle_Identificacion_Oficial_Medicos
{
    public interface IDetalle_Identificacion_Oficial_MedicosService
    {
    }

    public class Detalle_Identificacion_Oficial_MedicosService : IDetalle_Identificacion_Oficial_MedicosService
    {
    }
}
