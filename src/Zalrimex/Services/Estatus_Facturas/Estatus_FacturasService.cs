namespace Zalrimex.Services.Estatus_Facturas
{
    public interface IEstatus_FacturasService
    {
    }

    public class Estatus_FacturasService : IEstatus_FacturasService
    {
    }
}
