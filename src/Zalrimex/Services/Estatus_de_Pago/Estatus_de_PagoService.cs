namespace Zalrimex.Services.Estatus_de_Pago
{
    public interface IEstatus_de_PagoService
    {
    }

    public class Estatus_de_PagoService : IEstatus_de_PagoService
    {
    }
}
