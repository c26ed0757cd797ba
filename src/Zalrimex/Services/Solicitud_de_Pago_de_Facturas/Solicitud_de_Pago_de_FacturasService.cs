/*
 * Declares an empty interface and a class that implements it, with no members.
 */
namespace Zalrimex.Services.Solicitud_de_Pago_de_Facturas
{
    public interface ISolicitud_de_Pago_de_FacturasService
    {
    }

    public class Solicitud_de_Pago_de_FacturasService : ISolicitud_de_Pago_de_FacturasService
    {
    }
}
