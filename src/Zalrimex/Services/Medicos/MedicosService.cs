/*
 * Declares a service interface and its implementing class, both without members.
 */
namespace Zalrimex.Services.Medicos
{
    public interface IMedicosService
    {
    }

    public class MedicosService : IMedicosService
    {
    }
}
