namespace Zalrimex.Services.Tipos_de_Descuento
{
    public interface ITipos_de_DescuentoService
    {
    }

    public class Tipos_de_DescuentoService : ITipos_de_DescuentoService
    {
    }
}
