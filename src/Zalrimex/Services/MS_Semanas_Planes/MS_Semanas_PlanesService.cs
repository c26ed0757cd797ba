namespace Zalrimex.Services.MS_Semanas_Planes
{
    public interface IMS_Semanas_PlanesService
    {
    }

    public class MS_Semanas_PlanesService : IMS_Semanas_PlanesService
    {
    }
}
