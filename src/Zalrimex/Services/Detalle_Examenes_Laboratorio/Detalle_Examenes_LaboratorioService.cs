namespace Zalrimex.Services.Detalle_Examenes_Laboratorio
{
    public interface IDetalle_Examenes_LaboratorioService
    {
    }

    public class Detalle_Examenes_LaboratorioService : IDetalle_Examenes_LaboratorioService
    {
    }
}
