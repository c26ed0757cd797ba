namespace Zalrimex.Services.Estatus_Eventos
{
    public interface IEstatus_EventosService
    {
    }

    public class Estatus_EventosService : IEstatus_EventosService
    {
    }
}
