namespace Zalrimex.Services.Titulos_Personales
{
    public interface ITitulos_PersonalesService
    {
    }

    public class Titulos_PersonalesService : ITitulos_PersonalesService
    {
    }
}
