namespace Zalrimex.Services.Spartan_Business_Rule
{
    public interface ISpartan_Business_RuleService
    {
    }

    public class Spartan_Business_RuleService : ISpartan_Business_RuleService
    {
    }
}
