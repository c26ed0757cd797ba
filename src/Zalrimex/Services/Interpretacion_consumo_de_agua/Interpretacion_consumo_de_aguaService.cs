namespace Zalrimex.Services.Interpretacion_consumo_de_agua
{
    public interface IInterpretacion_consumo_de_aguaService
    {
    }

    public class Interpretacion_consumo_de_aguaService : IInterpretacion_consumo_de_aguaService
    {
    }
}
