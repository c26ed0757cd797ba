namespace Zalrimex.Services.Spartan_Menu_Style
{
    public interface ISpartan_Menu_StyleService
    {
    }

    public class Spartan_Menu_StyleService : ISpartan_Menu_StyleService
    {
    }
}
