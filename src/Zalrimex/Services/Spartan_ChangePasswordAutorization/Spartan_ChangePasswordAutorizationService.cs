namespace Zalrimex.Services.Spartan_ChangePasswordAutorization
{
    public interface ISpartan_ChangePasswordAutorizationService
    {
    }

    public class Spartan_ChangePasswordAutorizationService : ISpartan_ChangePasswordAutorizationService
    {
    }
}
