namespace Zalrimex.Services.Spartan_Traduction_Language
{
    public interface ISpartan_Traduction_LanguageService
    {
    }

    public class Spartan_Traduction_LanguageService : ISpartan_Traduction_LanguageService
    {
    }
}
