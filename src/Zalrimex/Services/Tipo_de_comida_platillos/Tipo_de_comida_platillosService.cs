namespace Zalrimex.Services.Tipo_de_comida_platillos
{
    public interface ITipo_de_comida_platillosService
    {
    }

    public class Tipo_de_comida_platillosService : ITipo_de_comida_platillosService
    {
    }
}
