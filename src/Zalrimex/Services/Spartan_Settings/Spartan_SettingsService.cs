namespace Zalrimex.Services.Spartan_Settings
{
    public interface ISpartan_SettingsService
    {
    }

    public class Spartan_SettingsService : ISpartan_SettingsService
    {
    }
}
