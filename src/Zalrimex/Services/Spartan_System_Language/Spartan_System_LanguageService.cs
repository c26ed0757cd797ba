namespace Zalrimex.Services.Spartan_System_Language
{
    public interface ISpartan_System_LanguageService
    {
    }

    public class Spartan_System_LanguageService : ISpartan_System_LanguageService
    {
    }
}
