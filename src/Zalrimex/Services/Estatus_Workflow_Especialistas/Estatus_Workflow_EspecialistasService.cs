namespace Zalrimex.Services.Estatus_Workflow_Especialistas
{
    public interface IEstatus_Workflow_EspecialistasService
    {
    }

    public class Estatus_Workflow_EspecialistasService : IEstatus_Workflow_EspecialistasService
    {
    }
}
