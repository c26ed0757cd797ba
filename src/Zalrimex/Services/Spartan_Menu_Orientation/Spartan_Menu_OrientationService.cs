namespace Zalrimex.Services.Spartan_Menu_Orientation
{
    public interface ISpartan_Menu_OrientationService
    {
    }

    public class Spartan_Menu_OrientationService : ISpartan_Menu_OrientationService
    {
    }
}
