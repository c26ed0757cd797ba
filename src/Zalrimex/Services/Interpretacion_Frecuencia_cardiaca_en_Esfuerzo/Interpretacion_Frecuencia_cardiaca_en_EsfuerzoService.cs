/*
 * Pairs a memberless interface with an implementing class that relies on the default parameterless
 * constructor.
 */
namespace Zalrimex.Services.Interpretacion_Frecuencia_cardiaca_en_Esfuerzo
{
    public interface IInterpretacion_Frecuencia_cardiaca_en_EsfuerzoService
    {
    }

    public class Interpretacion_Frecuencia_cardiaca_en_EsfuerzoService : IInterpretacion_Frecuencia_cardiaca_en_EsfuerzoService
    {
    }
}
