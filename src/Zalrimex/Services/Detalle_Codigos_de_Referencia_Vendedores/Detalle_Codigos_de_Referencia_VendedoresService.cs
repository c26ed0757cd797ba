namespace Zalrimex.Services.Detalle_Codigos_de_Referencia_Vendedores
{
    public interface IDetalle_Codigos_de_Referencia_VendedoresService
    {
    }

    public class Detalle_Codigos_de_Referencia_VendedoresService : IDetalle_Codigos_de_Referencia_VendedoresService
    {
    }
}
