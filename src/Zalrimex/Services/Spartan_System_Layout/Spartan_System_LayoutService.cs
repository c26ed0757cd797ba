namespace Zalrimex.Services.Spartan_System_Layout
{
    public interface ISpartan_System_LayoutService
    {
    }

    public class Spartan_System_LayoutService : ISpartan_System_LayoutService
    {
    }
}
