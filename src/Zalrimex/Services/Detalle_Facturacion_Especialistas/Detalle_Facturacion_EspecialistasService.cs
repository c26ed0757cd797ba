namespace Zalrimex.Services.Detalle_Facturacion_Especialistas
{
    public interface IDetalle_Facturacion_EspecialistasService
    {
    }

    public class Detalle_Facturacion_EspecialistasService : IDetalle_Facturacion_EspecialistasService
    {
    }
}
