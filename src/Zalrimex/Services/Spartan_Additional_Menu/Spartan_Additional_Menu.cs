namespace Zalrimex.Services.Spartan_Additional_Menu
{
    public interface ISpartan_Additional_Menu
    {
    }

    public class Spartan_Additional_Menu : ISpartan_Additional_Menu
    {
    }
}
