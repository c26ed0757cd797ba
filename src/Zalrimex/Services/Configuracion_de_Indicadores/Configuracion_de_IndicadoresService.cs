namespace Zalrimex.Services.Configuracion_de_Indicadores
{
    public interface IConfiguracion_de_IndicadoresService
    {
    }

    public class Configuracion_de_IndicadoresService : IConfiguracion_de_IndicadoresService
    {
    }
}
