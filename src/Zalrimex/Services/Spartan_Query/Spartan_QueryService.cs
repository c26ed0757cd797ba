/*
 * Declares an empty service contract and an implementation with no members.
 */
namespace Zalrimex.Services.Spartan_Query
{
    public interface ISpartan_QueryService
    {
    }

    public class Spartan_QueryService : ISpartan_QueryService
    {
    }
}
