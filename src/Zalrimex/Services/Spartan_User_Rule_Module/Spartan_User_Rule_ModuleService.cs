namespace Zalrimex.Services.Spartan_User_Rule_Module
{
    public interface ISpartan_User_Rule_ModuleService
    {
    }

    public class Spartan_User_Rule_ModuleService : ISpartan_User_Rule_ModuleService
    {
    }
}
