/*
 * Pairs a member-less service interface with a member-less implementing class.
 */
namespace Zalrimex.Services.Detalle_Registro_en_Actividad_Evento
{
    public interface IDetalle_Registro_en_Actividad_EventoService
    {
    }

    public class Detalle_Registro_en_Actividad_EventoService : IDetalle_Registro_en_Actividad_EventoService
    {
    }
}
