namespace Zalrimex.Services.Presentacion
{
    public interface IPresentacionService
    {
    }

    public class PresentacionService : IPresentacionService
    {
    }
}
