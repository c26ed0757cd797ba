/*
 * Defines an empty interface and the empty class that implements it.
 */
namespace Zalrimex.Services.Datos_Bancarios_Especialistas
{
    public interface IDatos_Bancarios_EspecialistasService
    {
    }

    public class Datos_Bancarios_EspecialistasService : IDatos_Bancarios_EspecialistasService
    {
    }
}
