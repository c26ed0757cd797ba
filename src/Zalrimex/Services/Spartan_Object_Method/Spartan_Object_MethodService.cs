namespace Zalrimex.Services.Spartan_Object_Method
{
    public interface ISpartan_Object_MethodService
    {
    }

    public class Spartan_Object_MethodService : ISpartan_Object_MethodService
    {
    }
}
