namespace Zalrimex.Services.Estatus_Llamadas
{
    public interface IEstatus_LlamadasService
    {
    }

    public class Estatus_LlamadasService : IEstatus_LlamadasService
    {
    }
}
