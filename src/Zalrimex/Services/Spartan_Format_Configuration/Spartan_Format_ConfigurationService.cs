namespace Zalrimex.Services.Spartan_Format_Configuration
{
    public interface ISpartan_Format_ConfigurationService
    {
    }

    public class Spartan_Format_ConfigurationService : ISpartan_Format_ConfigurationService
    {
    }
}
