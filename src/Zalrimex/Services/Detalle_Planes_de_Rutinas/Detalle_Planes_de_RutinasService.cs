namespace Zalrimex.Services.Detalle_Planes_de_Rutinas
{
    public interface IDetalle_Planes_de_RutinasService
    {
    }

    public class Detalle_Planes_de_RutinasService : IDetalle_Planes_de_RutinasService
    {
    }
}
