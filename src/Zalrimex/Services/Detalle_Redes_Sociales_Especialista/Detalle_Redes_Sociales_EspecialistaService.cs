/*
 * Declares a service interface and a class implementing it, both with no members.
 */
namespace Zalrimex.Services.Detalle_Redes_Sociales_Especialista
{
    public interface IDetalle_Redes_Sociales_EspecialistaService
    {
    }

    public class Detalle_Redes_Sociales_EspecialistaService : IDetalle_Redes_Sociales_EspecialistaService
    {
    }
}
