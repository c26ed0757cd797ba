/*
 * An interface without members and a class implementing it, with none either.
 */
namespace Zalrimex.Services.Estatus_de_Pago_de_Facturas
{
    public interface IEstatus_de_Pago_de_FacturasService
    {
    }

    public class Estatus_de_Pago_de_FacturasService : IEstatus_de_Pago_de_FacturasService
    {
    }
}
