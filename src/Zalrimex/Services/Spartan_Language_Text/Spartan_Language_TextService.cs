namespace Zalrimex.Services.Spartan_Language_Text
{
    public interface ISpartan_Language_TextService
    {
    }

    public class Spartan_Language_TextService : ISpartan_Language_TextService
    {
    }
}
