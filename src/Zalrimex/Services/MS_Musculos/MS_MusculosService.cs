namespace Zalrimex.Services.MS_Musculos
{
    public interface IMS_MusculosService
    {
    }

    public class MS_MusculosService : IMS_MusculosService
    {
    }
}
