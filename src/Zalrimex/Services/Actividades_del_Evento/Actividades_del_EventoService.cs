/*
 * Declares an empty service interface and the class that implements it.
 */
namespace Zalrimex.Services.Actividades_del_Evento
{
    public interface IActividades_del_EventoService
    {
    }

    public class Actividades_del_EventoService : IActividades_del_EventoService
    {
    }
}
