namespace Zalrimex.Services.Tipos_de_Contrato
{
    public interface ITipos_de_ContratoService
    {
    }

    public class Tipos_de_ContratoService : ITipos_de_ContratoService
    {
    }
}
