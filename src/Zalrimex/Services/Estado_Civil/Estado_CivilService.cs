namespace Zalrimex.Services.Estado_Civil
{
    public interface IEstado_CivilService
    {
    }

    public class Estado_CivilService : IEstado_CivilService
    {
    }
}
