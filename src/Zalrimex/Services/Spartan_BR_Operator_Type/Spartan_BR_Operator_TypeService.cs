namespace Zalrimex.Services.Spartan_BR_Operator_Type
{
    public interface ISpartan_BR_Operator_TypeService
    {
    }

    public class Spartan_BR_Operator_TypeService : ISpartan_BR_Operator_TypeService
    {
    }
}
