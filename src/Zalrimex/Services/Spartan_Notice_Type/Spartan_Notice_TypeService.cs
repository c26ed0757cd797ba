/*
 * Declares an empty service contract and an implementation with no members.
 */
namespace Zalrimex.Services.Spartan_Notice_Type
{
    public interface ISpartan_Notice_TypeService
    {
    }

    public class Spartan_Notice_TypeService : ISpartan_Notice_TypeService
    {
    }
}
