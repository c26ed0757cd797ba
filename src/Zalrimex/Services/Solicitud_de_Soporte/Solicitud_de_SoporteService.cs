namespace Zalrimex.Services.Solicitud_de_Soporte
{
    public interface ISolicitud_de_SoporteService
    {
    }

    public class Solicitud_de_SoporteService : ISolicitud_de_SoporteService
    {
    }
}
