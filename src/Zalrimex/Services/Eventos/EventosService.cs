/*
 * Declares a member-less interface and a class implementing it, also without members.
 */
namespace Zalrimex.Services.Eventos
{
    public interface IEventosService
    {
    }

    public class EventosService : IEventosService
    {
    }
}
