namespace Zalrimex.Services.Nivel_de_Satisfaccion
{
    public interface INivel_de_SatisfaccionService
    {
    }

    public class Nivel_de_SatisfaccionService : INivel_de_SatisfaccionService
    {
    }
}
