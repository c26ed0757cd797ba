/*
 * An empty interface and a class that implements it, both with no members.
 */
namespace Zalrimex.Services.Interpretacion_distribucion_grasa_corporal
{
    public interface IInterpretacion_distribucion_grasa_corporalService
    {
    }

    public class Interpretacion_distribucion_grasa_corporalService : IInterpretacion_distribucion_grasa_corporalService
    {
    }
}
