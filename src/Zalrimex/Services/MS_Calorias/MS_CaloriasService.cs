namespace Zalrimex.Services.MS_Calorias
{
    public interface IMS_CaloriasService
    {
    }

    public class MS_CaloriasService : IMS_CaloriasService
    {
    }
}
