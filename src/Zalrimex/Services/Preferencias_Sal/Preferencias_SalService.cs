namespace Zalrimex.Services.Preferencias_Sal
{
    public interface IPreferencias_SalService
    {
    }

    public class Preferencias_SalService : IPreferencias_SalService
    {
    }
}
