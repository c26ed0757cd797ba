namespace Zalrimex.Services.Interpretacion_indice_cintura__cadera
{
    public interface IInterpretacion_indice_cintura__caderaService
    {
    }

    public class Interpretacion_indice_cintura__caderaService : IInterpretacion_indice_cintura__caderaService
    {
    }
}
