namespace Zalrimex.Services.Interpretacion_IMC
{
    public interface IInterpretacion_IMCService
    {
    }

    public class Interpretacion_IMCService : IInterpretacion_IMCService
    {
    }
}
