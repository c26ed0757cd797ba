namespace Zalrimex.Services.Spartan_Object_Config
{
    public interface ISpartan_Object_ConfigService
    {
    }

    public class Spartan_Object_ConfigService : ISpartan_Object_ConfigService
    {
    }
}
