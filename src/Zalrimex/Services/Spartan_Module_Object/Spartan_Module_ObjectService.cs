namespace Zalrimex.Services.Spartan_Module_Object
{
    public interface ISpartan_Module_ObjectService
    {
    }

    public class Spartan_Module_ObjectService : ISpartan_Module_ObjectService
    {
    }
}
