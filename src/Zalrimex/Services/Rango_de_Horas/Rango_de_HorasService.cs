namespace Zalrimex.Services.Rango_de_Horas
{
    public interface IRango_de_HorasService
    {
    }

    public class Rango_de_HorasService : IRango_de_HorasService
    {
    }
}
