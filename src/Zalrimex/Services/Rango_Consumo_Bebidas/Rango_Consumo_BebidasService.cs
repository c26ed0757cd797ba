namespace Zalrimex.Services.Rango_Consumo_Bebidas
{
    public interface IRango_Consumo_BebidasService
    {
    }

    public class Rango_Consumo_BebidasService : IRango_Consumo_BebidasService
    {
    }
}
