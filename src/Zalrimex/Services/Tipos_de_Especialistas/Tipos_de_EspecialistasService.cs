namespace Zalrimex.Services.Tipos_de_Especialistas
{
    public interface ITipos_de_EspecialistasService
    {
    }

    public class Tipos_de_EspecialistasService : ITipos_de_EspecialistasService
    {
    }
}
