namespace Zalrimex.Services.Semanas_Planes
{
    public interface ISemanas_PlanesService
    {
    }

    public class Semanas_PlanesService : ISemanas_PlanesService
    {
    }
}
