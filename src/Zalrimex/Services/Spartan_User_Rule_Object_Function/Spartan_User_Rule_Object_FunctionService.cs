namespace Zalrimex.Services.Spartan_User_Rule_Object_Function
{
    public interface ISpartan_User_Rule_Object_FunctionService
    {
    }

    public class Spartan_User_Rule_Object_FunctionService : ISpartan_User_Rule_Object_FunctionService
    {
    }
}
