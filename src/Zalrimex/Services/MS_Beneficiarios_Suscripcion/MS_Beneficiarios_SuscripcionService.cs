namespace Zalrimex.Services.MS_Beneficiarios_Suscripcion
{
    public interface IMS_Beneficiarios_SuscripcionService
    {
    }

    public class MS_Beneficiarios_SuscripcionService : IMS_Beneficiarios_SuscripcionService
    {
    }
}
