namespace Zalrimex.Services.Tipos_de_Usuarios_para_Promociones
{
    public interface ITipos_de_Usuarios_para_PromocionesService
    {
    }

    public class Tipos_de_Usuarios_para_PromocionesService : ITipos_de_Usuarios_para_PromocionesService
    {
    }
}
