/*
 * Checks sign-in: the stored user gets a token that [Authorize] accepts. A wrong password, an
 * unknown user, no token or a forged token each end in 401.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace Zalrimex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void StoredUserGetsATokenThatPassesAuthorize()
        {
            Assert.Equal(HttpStatusCode.OK, Api.Login(Api.User, Api.Password).StatusCode);
            Assert.True((bool)Api.SignedIn().Get("api/Token/RefeshTokenMain"));
        }

        [Fact]
        public void WrongPasswordBadTokenAndNoTokenAreRefused()
        {
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Login(Api.User, Api.Password + "x").StatusCode);
            // A fresh Guid ensures that this username does not exist.
            Assert.Equal(HttpStatusCode.Unauthorized, Api.Login("nadie-" + System.Guid.NewGuid(), Api.Password).StatusCode);
            var api = new Api();
            Assert.Equal(HttpStatusCode.Unauthorized, api.Send(HttpMethod.Get, "api/Token/RefeshTokenMain").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, api.Send(HttpMethod.Get, "api/Spartan_User/ListaSelAll?startRowIndex=1&maximumRows=10").StatusCode);
            api.Client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "no-es-un-token");
            // A token that fails to decode leaves the request without a user, so [Authorize]
            // refuses it.
            Assert.Equal(HttpStatusCode.Unauthorized, api.Send(HttpMethod.Get, "api/Token/RefeshTokenMain").StatusCode);
        }
    }
}
