/*
 * Declares an empty service contract and an implementation with no members.
 */
namespace Zalrimex.Services.Spartan_Notice_Status
{
    public interface ISpartan_Notice_StatusService
    {
    }

    public class Spartan_Notice_StatusService : ISpartan_Notice_StatusService
    {
    }
}
