/*
 * Declares an empty service interface and an implementing class with no members.
 */
namespace Zalrimex.Services.Registro_de_Asistencia_Telefonica
{
    public interface IRegistro_de_Asistencia_TelefonicaService
    {
    }

    public class Registro_de_Asistencia_TelefonicaService : IRegistro_de_Asistencia_TelefonicaService
    {
    }
}
