namespace Zalrimex.Services.Estatus_Actividades_Evento
{
    public interface IEstatus_Actividades_EventoService
    {
    }

    public class Estatus_Actividades_EventoService : IEstatus_Actividades_EventoService
    {
    }
}
