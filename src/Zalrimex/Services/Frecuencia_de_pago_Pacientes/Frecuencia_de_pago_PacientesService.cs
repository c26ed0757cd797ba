/*
 * Declares an interface with no members and a class implementing it, also empty.
 */
namespace Zalrimex.Services.Frecuencia_de_pago_Pacientes
{
    public interface IFrecuencia_de_pago_PacientesService
    {
    }

    public class Frecuencia_de_pago_PacientesService : IFrecuencia_de_pago_PacientesService
    {
    }
}
