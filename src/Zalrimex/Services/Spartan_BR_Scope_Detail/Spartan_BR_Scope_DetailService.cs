namespace Zalrimex.Services.Spartan_BR_Scope_Detail
{
    public interface ISpartan_BR_Scope_DetailService
    {
    }

    public class Spartan_BR_Scope_DetailService : ISpartan_BR_Scope_DetailService
    {
    }
}
