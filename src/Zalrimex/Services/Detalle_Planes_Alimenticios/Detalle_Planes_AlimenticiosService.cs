namespace Zalrimex.Services.Detalle_Planes_Alimenticios
{
    public interface IDetalle_Planes_AlimenticiosService
    {
    }

    public class Detalle_Planes_AlimenticiosService : IDetalle_Planes_AlimenticiosService
    {
    }
}
