/*
 * Declares an empty service interface and a class implementing it, with no members.
 */
namespace Zalrimex.Services.Spartan_BR_Complexity
{
    public interface ISpartan_BR_ComplexityService
    {
    }

    public class Spartan_BR_ComplexityService : ISpartan_BR_ComplexityService
    {
    }
}
