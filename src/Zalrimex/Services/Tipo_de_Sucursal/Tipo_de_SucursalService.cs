namespace Zalrimex.Services.Tipo_de_Sucursal
{
    public interface ITipo_de_SucursalService
    {
    }

    public class Tipo_de_SucursalService : ITipo_de_SucursalService
    {
    }
}
