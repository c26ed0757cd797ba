namespace Zalrimex.Services.Interpretacion_de_porcentaje_de_grasa_corporal
{
    public interface IInterpretacion_de_porcentaje_de_grasa_corporalService
    {
    }

    public class Interpretacion_de_porcentaje_de_grasa_corporalService : IInterpretacion_de_porcentaje_de_grasa_corporalService
    {
    }
}
