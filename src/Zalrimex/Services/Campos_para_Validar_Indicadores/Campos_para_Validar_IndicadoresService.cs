namespace Zalrimex.Services.Campos_para_Validar_Indicadores
{
    public interface ICampos_para_Validar_IndicadoresService
    {
    }

    public class Campos_para_Validar_IndicadoresService : ICampos_para_Validar_IndicadoresService
    {
    }
}
