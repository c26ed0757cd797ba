namespace Zalrimex.Services.Detalle_Contactos_Empresa
{
    public interface IDetalle_Contactos_EmpresaService
    {
    }

    public class Detalle_Contactos_EmpresaService : IDetalle_Contactos_EmpresaService
    {
    }
}
