namespace Zalrimex.Services.Preferencias_Preparacion
{
    public interface IPreferencias_PreparacionService
    {
    }

    public class Preferencias_PreparacionService : IPreferencias_PreparacionService
    {
    }
}
