/*
 * Declares an empty interface and an empty class that implements it.
 */
namespace Zalrimex.Services.Detalle_Pagos_Pacientes_OpenPay
{
    public interface IDetalle_Pagos_Pacientes_OpenPayService
    {
    }

    public class Detalle_Pagos_Pacientes_OpenPayService : IDetalle_Pagos_Pacientes_OpenPayService
    {
    }
}
