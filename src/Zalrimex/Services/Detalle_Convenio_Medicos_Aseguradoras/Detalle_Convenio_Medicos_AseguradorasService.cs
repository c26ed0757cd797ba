/*
 * Pairs an empty interface with an empty implementing class; neither declares any members.
 */
namespace Zalrimex.Services.Detalle_Convenio_Medicos_Aseguradoras
{
    public interface IDetalle_Convenio_Medicos_AseguradorasService
    {
    }

    public class Detalle_Convenio_Medicos_AseguradorasService : IDetalle_Convenio_Medicos_AseguradorasService
    {
    }
}
