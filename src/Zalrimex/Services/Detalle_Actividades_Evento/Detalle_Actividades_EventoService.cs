/*
 * Declares an empty service interface and a class implementing it.
 */
namespace Zalrimex.Services.Detalle_Actividades_Evento
{
    public interface IDetalle_Actividades_EventoService
    {
    }

    public class Detalle_Actividades_EventoService : IDetalle_Actividades_EventoService
    {
    }
}
