namespace Zalrimex.Services.Formas_de_Pago
{
    public interface IFormas_de_PagoService
    {
    }

    public class Formas_de_PagoService : IFormas_de_PagoService
    {
    }
}
