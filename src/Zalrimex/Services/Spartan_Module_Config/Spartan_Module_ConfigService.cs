namespace Zalrimex.Services.Spartan_Module_Config
{
    public interface ISpartan_Module_ConfigService
    {
    }

    public class Spartan_Module_ConfigService : ISpartan_Module_ConfigService
    {
    }
}
