namespace Zalrimex.Services.Regimenes_Fiscales
{
    public interface IRegimenes_FiscalesService
    {
    }

    public class Regimenes_FiscalesService : IRegimenes_FiscalesService
    {
    }
}
