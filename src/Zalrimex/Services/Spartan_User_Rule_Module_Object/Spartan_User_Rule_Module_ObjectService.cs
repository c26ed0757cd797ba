namespace Zalrimex.Services.Spartan_User_Rule_Module_Object
{
    public interface ISpartan_User_Rule_Module_ObjectService
    {
    }

    public class Spartan_User_Rule_Module_ObjectService : ISpartan_User_Rule_Module_ObjectService
    {
    }
}
