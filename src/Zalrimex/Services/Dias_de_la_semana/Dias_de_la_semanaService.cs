namespace Zalrimex.Services.Dias_de_la_semana
{
    public interface IDias_de_la_semanaService
    {
    }

    public class Dias_de_la_semanaService : IDias_de_la_semanaService
    {
    }
}
