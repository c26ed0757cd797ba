namespace Zalrimex.Services.Tipo_Workflow_Especialistas
{
    public interface ITipo_Workflow_EspecialistasService
    {
    }

    public class Tipo_Workflow_EspecialistasService : ITipo_Workflow_EspecialistasService
    {
    }
}
