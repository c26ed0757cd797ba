/*
 * Declares an empty service interface and a class implementing it, with no members or state in
 * either.
 */
namespace Zalrimex.Services.Detalle_Consulta_Actividades_Registro_Evento
{
    public interface IDetalle_Consulta_Actividades_Registro_EventoService
    {
    }

    public class Detalle_Consulta_Actividades_Registro_EventoService : IDetalle_Consulta_Actividades_Registro_EventoService
    {
    }
}
