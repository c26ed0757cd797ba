/*
 * Declares an empty interface and an implementing class, neither with members.
 */
namespace Zalrimex.Services.Spartan_BR_Condition
{
    public interface ISpartan_BR_ConditionService
    {
    }

    public class Spartan_BR_ConditionService : ISpartan_BR_ConditionService
    {
    }
}
