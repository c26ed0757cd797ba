namespace Zalrimex.Services.Spartan_BR_Scope
{
    public interface ISpartan_BR_ScopeService
    {
    }

    public class Spartan_BR_ScopeService : ISpartan_BR_ScopeService
    {
    }
}
