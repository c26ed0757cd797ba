/*
 * Authenticates a user against the Spartan_User records. The repository selects users by username,
 * and the password is checked in memory on the returned list.
 */
namespace Zalrimex.Services.CustomAuthentication
{
    using System.Linq;
    using Zalrimex.Core.Classes.Spartan_User;
    using Zalrimex.Core.Data;

    public interface ICustomAuthenticationService
    {
        Spartan_User Authenticate(string username, string password);
    }

    /// <summary>
    /// Valida usuario y contraseña contra Spartan_User
    /// </summary>
    public class CustomAuthenticationService : ICustomAuthenticationService
    {
        private readonly IRepository<Spartan_User> repository;

        public CustomAuthenticationService(IRepository<Spartan_User> repository)
        {
            this.repository = repository;
        }

        public Spartan_User Authenticate(string username, string password)
        {
            // The username is bound as parameter @p0 rather than placed in the filter text. The ==
            // comparison is ordinal and case-sensitive, and the method returns null when no user
            // matches.
            return repository.Select("Username = @p0", "", false, username)
                .FirstOrDefault(u => u.Password == password);
        }
    }
}
