/*
 * An interface with no members, implemented by a class that has none either.
 */
namespace Zalrimex.Services.Frecuencia_de_pago_Empresas
{
    public interface IFrecuencia_de_pago_EmpresasService
    {
    }

    public class Frecuencia_de_pago_EmpresasService : IFrecuencia_de_pago_EmpresasService
    {
    }
}
