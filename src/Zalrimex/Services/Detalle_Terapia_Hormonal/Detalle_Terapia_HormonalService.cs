namespace Zalrimex.Services.Detalle_Terapia_Hormonal
{
    public interface IDetalle_Terapia_HormonalService
    {
    }

    public class Detalle_Terapia_HormonalService : IDetalle_Terapia_HormonalService
    {
    }
}
