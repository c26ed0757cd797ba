/*
 * Declares an empty service interface and a class implementing it, with no base class, repository
 * or operations.
 */
namespace Zalrimex.Services.Spartan_User_Most_Used_Object
{
    public interface ISpartan_User_Most_Used_ObjectService
    {
    }

    public class Spartan_User_Most_Used_ObjectService : ISpartan_User_Most_Used_ObjectService
    {
    }
}
