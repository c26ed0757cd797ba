namespace Zalrimex.Services.Interpretacion_corporal
{
    public interface IInterpretacion_corporalService
    {
    }

    public class Interpretacion_corporalService : IInterpretacion_corporalService
    {
    }
}
