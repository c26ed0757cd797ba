/*
 * Declares an empty service interface and the class that implements it.
 */
namespace Zalrimex.Services.Consultas
{
    public interface IConsultasService
    {
    }

    public class ConsultasService : IConsultasService
    {
    }
}
