/*
 * Declares an empty service interface and a class that implements it with no members.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_State
{
    public interface ISpartan_WorkFlow_StateService
    {
    }

    public class Spartan_WorkFlow_StateService : ISpartan_WorkFlow_StateService
    {
    }
}
