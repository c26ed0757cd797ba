/*
 * Defines an empty service interface with a matching empty implementing class.
 */
namespace Zalrimex.Services.Asuntos_Asistencia_Telefonica
{
    public interface IAsuntos_Asistencia_TelefonicaService
    {
    }

    public class Asuntos_Asistencia_TelefonicaService : IAsuntos_Asistencia_TelefonicaService
    {
    }
}
