namespace Zalrimex.Services.Frecuencia_de_pago_Especialistas
{
    public interface IFrecuencia_de_pago_EspecialistasService
    {
    }

    public class Frecuencia_de_pago_EspecialistasService : IFrecuencia_de_pago_EspecialistasService
    {
    }
}
