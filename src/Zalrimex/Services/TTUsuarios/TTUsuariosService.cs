namespace Zalrimex.Services.TTUsuarios
{
    public interface ITTUsuariosService
    {
    }

    public class TTUsuariosService : ITTUsuariosService
    {
    }
}
