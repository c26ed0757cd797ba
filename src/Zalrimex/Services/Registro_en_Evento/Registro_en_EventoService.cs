namespace Zalrimex.Services.Registro_en_Evento
{
    public interface IRegistro_en_EventoService
    {
    }

    public class Registro_en_EventoService : IRegistro_en_EventoService
    {
    }
}
