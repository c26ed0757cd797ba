namespace Zalrimex.Services.Spartan_Module_Object_Method
{
    public interface ISpartan_Module_Object_MethodService
    {
    }

    public class Spartan_Module_Object_MethodService : ISpartan_Module_Object_MethodService
    {
    }
}
