namespace Zalrimex.Services.MS_Suscripciones_Codigos_Referidos_Especialista
{
    public interface IMS_Suscripciones_Codigos_Referidos_EspecialistaService
    {
    }

    public class MS_Suscripciones_Codigos_Referidos_EspecialistaService : IMS_Suscripciones_Codigos_Referidos_EspecialistaService
    {
    }
}
