namespace Zalrimex.Services.Tipo_de_Tarjeta
{
    public interface ITipo_de_TarjetaService
    {
    }

    public class Tipo_de_TarjetaService : ITipo_de_TarjetaService
    {
    }
}
