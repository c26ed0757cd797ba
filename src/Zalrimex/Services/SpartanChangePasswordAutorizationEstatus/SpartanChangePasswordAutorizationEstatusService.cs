namespace Zalrimex.Services.SpartanChangePasswordAutorizationEstatus
{
    public interface ISpartanChangePasswordAutorizationEstatusService
    {
    }

    public class SpartanChangePasswordAutorizationEstatusService : ISpartanChangePasswordAutorizationEstatusService
    {
    }
}
