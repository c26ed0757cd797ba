/*
 * Declares a service interface and a class implementing it, both empty.
 */
namespace Zalrimex.Services.Pacientes
{
    public interface IPacientesService
    {
    }

    public class PacientesService : IPacientesService
    {
    }
}
