namespace Zalrimex.Services.Planes_Alimenticios
{
    public interface IPlanes_AlimenticiosService
    {
    }

    public class Planes_AlimenticiosService : IPlanes_AlimenticiosService
    {
    }
}
