namespace Zalrimex.Services.Estatus_de_Codigos_de_Descuento
{
    public interface IEstatus_de_Codigos_de_DescuentoService
    {
    }

    public class Estatus_de_Codigos_de_DescuentoService : IEstatus_de_Codigos_de_DescuentoService
    {
    }
}
