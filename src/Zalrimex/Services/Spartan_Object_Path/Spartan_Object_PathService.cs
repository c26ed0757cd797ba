namespace Zalrimex.Services.Spartan_Object_Path
{
    public interface ISpartan_Object_PathService
    {
    }

    public class Spartan_Object_PathService : ISpartan_Object_PathService
    {
    }
}
