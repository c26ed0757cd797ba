namespace Zalrimex.Services.areas_Empresas
{
    public interface Iareas_EmpresasService
    {
    }

    public class areas_EmpresasService : Iareas_EmpresasService
    {
    }
}
