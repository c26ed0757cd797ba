namespace Zalrimex.Services.Estatus_Plan_de_Rutinas
{
    public interface IEstatus_Plan_de_RutinasService
    {
    }

    public class Estatus_Plan_de_RutinasService : IEstatus_Plan_de_RutinasService
    {
    }
}
