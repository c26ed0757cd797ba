namespace Zalrimex.Services.Spartan_Module
{
    public interface ISpartan_ModuleService
    {
    }

    public class Spartan_ModuleService : ISpartan_ModuleService
    {
    }
}
