namespace Zalrimex.Services.MS_Campos_por_Funcionalidad
{
    public interface IMS_Campos_por_FuncionalidadService
    {
    }

    public class MS_Campos_por_FuncionalidadService : IMS_Campos_por_FuncionalidadService
    {
    }
}
