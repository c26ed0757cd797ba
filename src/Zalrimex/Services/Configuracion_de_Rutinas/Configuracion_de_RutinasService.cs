/*
 * Declares an empty service interface and a class implementing it.
 */
namespace Zalrimex.Services.Configuracion_de_Rutinas
{
    public interface IConfiguracion_de_RutinasService
    {
    }

    public class Configuracion_de_RutinasService : IConfiguracion_de_RutinasService
    {
    }
}
