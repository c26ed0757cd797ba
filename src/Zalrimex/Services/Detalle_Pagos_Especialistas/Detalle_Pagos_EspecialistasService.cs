namespace Zalrimex.Services.Detalle_Pagos_Especialistas
{
    public interface IDetalle_Pagos_EspecialistasService
    {
    }

    public class Detalle_Pagos_EspecialistasService : IDetalle_Pagos_EspecialistasService
    {
    }
}
