namespace Zalrimex.Services.Spartan_BR_Action_Configuration_Detail
{
    public interface ISpartan_BR_Action_Configuration_DetailService
    {
    }

    public class Spartan_BR_Action_Configuration_DetailService : ISpartan_BR_Action_Configuration_DetailService
    {
    }
}
