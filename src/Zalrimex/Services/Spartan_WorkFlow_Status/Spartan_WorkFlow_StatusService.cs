/*
 * Pairs a member-less interface with an empty class that implements it.
 */
namespace Zalrimex.Services.Spartan_WorkFlow_Status
{
    public interface ISpartan_WorkFlow_StatusService
    {
    }

    public class Spartan_WorkFlow_StatusService : ISpartan_WorkFlow_StatusService
    {
    }
}
