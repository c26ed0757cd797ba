namespace Zalrimex.Services.Tipos_de_Empresa
{
    public interface ITipos_de_EmpresaService
    {
    }

    public class Tipos_de_EmpresaService : ITipos_de_EmpresaService
    {
    }
}
