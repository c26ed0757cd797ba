namespace Zalrimex.Services.Estatus_Reservaciones_Actividad
{
    public interface IEstatus_Reservaciones_ActividadService
    {
    }

    public class Estatus_Reservaciones_ActividadService : IEstatus_Reservaciones_ActividadService
    {
    }
}
