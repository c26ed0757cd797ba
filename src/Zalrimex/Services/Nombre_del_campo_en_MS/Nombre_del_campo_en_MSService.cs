namespace Zalrimex.Services.Nombre_del_campo_en_MS
{
    public interface INombre_del_campo_en_MSService
    {
    }

    public class Nombre_del_campo_en_MSService : INombre_del_campo_en_MSService
    {
    }
}
