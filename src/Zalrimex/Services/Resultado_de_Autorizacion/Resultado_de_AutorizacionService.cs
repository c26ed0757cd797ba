namespace Zalrimex.Services.Resultado_de_Autorizacion
{
    /// <summary>
    /// Declares nothing, and the class implements it without adding any operation.
    /// </summary>
    public interface IResultado_de_AutorizacionService
    {
    }

    public class Resultado_de_AutorizacionService : IResultado_de_AutorizacionService
    {
    }
}
