namespace Zalrimex.Services.Roles_para_Notificar
{
    public interface IRoles_para_NotificarService
    {
    }

    public class Roles_para_NotificarService : IRoles_para_NotificarService
    {
    }
}
