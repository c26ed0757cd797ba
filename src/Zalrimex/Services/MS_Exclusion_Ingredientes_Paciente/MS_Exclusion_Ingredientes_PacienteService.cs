/*
 * Declares a service interface and a class that implements it, both without any members.
 */
namespace Zalrimex.Services.MS_Exclusion_Ingredientes_Paciente
{
    public interface IMS_Exclusion_Ingredientes_PacienteService
    {
    }

    public class MS_Exclusion_Ingredientes_PacienteService : IMS_Exclusion_Ingredientes_PacienteService
    {
    }
}
