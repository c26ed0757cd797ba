namespace Zalrimex.Services.Tipo_de_proveedor
{
    public interface ITipo_de_proveedorService
    {
    }

    public class Tipo_de_proveedorService : ITipo_de_proveedorService
    {
    }
}
