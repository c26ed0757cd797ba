namespace Zalrimex.Services.Respuesta_Logica
{
    public interface IRespuesta_LogicaService
    {
    }

    public class Respuesta_LogicaService : IRespuesta_LogicaService
    {
    }
}
