/*
 * Checks LDAP validation through the API and the menu entries chosen by user and language.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    /// <summary>
    /// LDAP against tests/data/slapd.sh (ldap://127.0.0.1:3389, user ana) and the menu rows of tests/data/menu.sql, both set up by .ci/run.
    /// </summary>
    public class DirectoryAndMenuTests
    {
        /// <summary>
        /// Uses a client without a token, so the LDAP endpoint must answer without signing in.
        /// </summary>
        private static bool Validate(string domain, string user, string password)
        {
            return (bool)new Api().Call(HttpMethod.Post, "api/LDAPAuthentication/ValidateLDAP", new JObject { ["Domain"] = domain, ["User"] = user, ["Password"] = password });
        }

        [Fact]
        public void ValidateLdapAcceptsOnlyAKnownUserWithHisPassword()
        {
            Assert.True(Validate("127.0.0.1:3389", "ana", "clave-de-ana"));
            Assert.False(Validate("127.0.0.1:3389", "ana", "otra"));
            Assert.False(Validate("127.0.0.1:3389", "nadie", "clave-de-ana"));
            // The right user and password on a port with no directory must still come back false
            // rather than as an error.
            Assert.False(Validate("127.0.0.1:3390", "ana", "clave-de-ana"));
        }

        [Fact]
        public void GetMenuGivesTheEntriesOfThatUserInThatLanguage()
        {
            // Joins the Description of each entry in the returned order, so the assertions fix
            // both content and order. A user with no entries gives an empty string.
            string Menu(int user, int language) => string.Join(",", new Api().Get("api/SpartanAdditionalMenu/GetMenu?user=" + user + "&languageId=" + language).Select(e => (string)e["Description"]));
            Assert.Equal("Reportes,Ayuda", Menu(9001, 1));
            Assert.Equal("Reports", Menu(9001, 2));
            Assert.Equal("Pacientes", Menu(9002, 1));
            Assert.Equal("Patients", Menu(9002, 2));
            Assert.Equal("", Menu(9003, 1));
        }
    }
}
