namespace Zalrimex.Services.Estatus
{
    public interface IEstatusService
    {
    }

    public class EstatusService : IEstatusService
    {
    }
}
