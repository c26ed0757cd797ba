namespace Zalrimex.Services.Redes_sociales
{
    public interface IRedes_socialesService
    {
    }

    public class Redes_socialesService : IRedes_socialesService
    {
    }
}
