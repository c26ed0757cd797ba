/*
 * An empty interface and an empty class that implements it; there is nothing to call.
 */
namespace Zalrimex.Services.Detalle_Horarios_Actividad
{
    public interface IDetalle_Horarios_ActividadService
    {
    }

    public class Detalle_Horarios_ActividadService : IDetalle_Horarios_ActividadService
    {
    }
}
