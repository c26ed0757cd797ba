namespace Zalrimex.Services.Preferencias_Entrecomidas
{
    public interface IPreferencias_EntrecomidasService
    {
    }

    public class Preferencias_EntrecomidasService : IPreferencias_EntrecomidasService
    {
    }
}
