namespace Zalrimex.Services.SpartanObject
{
    public interface ISpartanObjectService
    {
    }

    public class SpartanObjectService : ISpartanObjectService
    {
    }
}
