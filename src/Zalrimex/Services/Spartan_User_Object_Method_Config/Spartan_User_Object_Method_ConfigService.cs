/*
 * An empty service interface and its implementing class; neither declares any member or takes a
 * repository.
 */
namespace Zalrimex.Services.Spartan_User_Object_Method_Config
{
    public interface ISpartan_User_Object_Method_ConfigService
    {
    }

    public class Spartan_User_Object_Method_ConfigService : ISpartan_User_Object_Method_ConfigService
    {
    }
}
