namespace Zalrimex.Services.Ubicaciones_Eventos_Empresa
{
    public interface IUbicaciones_Eventos_EmpresaService
    {
    }

    public class Ubicaciones_Eventos_EmpresaService : IUbicaciones_Eventos_EmpresaService
    {
    }
}
