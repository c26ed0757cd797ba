namespace Zalrimex.Services.Preferencias_Grasas
{
    public interface IPreferencias_GrasasService
    {
    }

    public class Preferencias_GrasasService : IPreferencias_GrasasService
    {
    }
}
