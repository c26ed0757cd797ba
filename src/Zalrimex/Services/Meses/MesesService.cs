namespace Zalrimex.Services.Meses
{
    public interface IMesesService
    {
    }

    public class MesesService : IMesesService
    {
    }
}
