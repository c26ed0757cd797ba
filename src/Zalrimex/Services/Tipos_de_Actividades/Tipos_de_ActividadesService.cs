namespace Zalrimex.Services.Tipos_de_Actividades
{
    public interface ITipos_de_ActividadesService
    {
    }

    public class Tipos_de_ActividadesService : ITipos_de_ActividadesService
    {
    }
}
