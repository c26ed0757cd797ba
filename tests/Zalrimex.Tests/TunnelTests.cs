/*
 * Checks the tunnel endpoints, which take the user and password in the query instead of a token,
 * against the same Bancos data that the signed-in API reads.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    public class TunnelTests
    {
        [Fact]
        public void TunnelsWithUserAndPasswordReachTheSameData()
        {
            var api = new Api();
            string who = "user=" + Api.User + "&password=" + Api.Password;
            // PostTunnel answers with a JSON string whose text is itself JSON, so the id is parsed
            // a second time.
            string id = (string)JToken.Parse((string)api.Call(HttpMethod.Post, "api/Bancos/PostTunnel?" + who, new JObject { ["Nombre"] = "Tunel & Co" }));
            Assert.Equal("Tunel & Co", (string)api.Get("api/Bancos/GetTunnel?id=" + id + "&" + who)["Nombre"]);
            Assert.Contains(id, api.Get("api/Bancos/GetAllTunnel?" + who).Select(b => b["Clave"].ToString()));
            // The Where clause holds '&' and '=', so it is escaped to stay one query value.
            var page = api.Get("api/Bancos/ListaSelAllTunnel?startRowIndex=1&maximumRows=1&Where=" + System.Uri.EscapeDataString("Bancos.Clave=" + id + " AND Bancos.Nombre='Tunel & Co'") + "&Order=&" + who);
            Assert.Equal(1, (int)page["RowCount"]);

            api.Call(HttpMethod.Put, "api/Bancos/PutTunnel?" + who, new JObject { ["Clave"] = int.Parse(id), ["Nombre"] = "Tunel2" });
            Assert.Equal("Tunel2", (string)Api.SignedIn().Get("api/Bancos/Get?id=" + id)["Nombre"]);
            // DeleteTunnel also answers with JSON text inside a string, here "true".
            Assert.Equal("true", (string)api.Call(HttpMethod.Delete, "api/Bancos/DeleteTunnel?id=" + id + "&" + who));
            Assert.Equal(JTokenType.Null, Api.SignedIn().Get("api/Bancos/Get?id=" + id).Type);
        }
    }
}
