namespace Zalrimex.Services.Spartan_Object
{
    public interface ISpartan_ObjectService
    {
    }

    public class Spartan_ObjectService : ISpartan_ObjectService
    {
    }
}
