namespace Zalrimex.Services.Interpretacion_Calorias
{
    public interface IInterpretacion_CaloriasService
    {
    }

    public class Interpretacion_CaloriasService : IInterpretacion_CaloriasService
    {
    }
}
