namespace Zalrimex.Services.Tipos_de_Vendedor
{
    public interface ITipos_de_VendedorService
    {
    }

    public class Tipos_de_VendedorService : ITipos_de_VendedorService
    {
    }
}
