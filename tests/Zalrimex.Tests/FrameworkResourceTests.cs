/*
 * Tests shared framework resources. Deleting a user rule must match both its key and its role, and
 * the translation tables must page by object and process, both directly and through the tunnel.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    public class FrameworkResourceTests
    {
        [Theory]
        [InlineData("Spartan_User_Rule_Module", "Spartan_User_Role")]
        [InlineData("Spartan_User_Rule_Module_Object", "spartanUserRole")]
        [InlineData("Spartan_User_Rule_Object_Function", "SpartanUserRule")]
        public void UserRuleDeleteTakesTheRuleOfThatRoleOnly(string resource, string roleParameter)
        {
            var api = Api.SignedIn();
            string url = "api/" + resource + "/";
            string id = (string)api.Call(HttpMethod.Post, url + "Post", new JObject { ["Spartan_User_Role"] = 1 });
            // The role argument has a different name on each resource. Deleting under role 2 must
            // fail and leave the row, while role 1 removes it.
            Assert.False((bool)api.Call(HttpMethod.Delete, url + "Delete?id=" + id + "&" + roleParameter + "=2"));
            Assert.NotEqual(JTokenType.Null, api.Get(url + "Get?id=" + id).Type);
            Assert.True((bool)api.Call(HttpMethod.Delete, url + "Delete?id=" + id + "&" + roleParameter + "=1"));
            Assert.Equal(JTokenType.Null, api.Get(url + "Get?id=" + id).Type);
        }

        [Theory]
        [InlineData("Spartan_Traduction_Process_Data")]
        [InlineData("Spartan_Traduction_Process_Workflow")]
        public void TraductionListaSelAllGivesTheRowsOfAnObjectAndProcess(string resource)
        {
            var api = Api.SignedIn();
            string url = "api/" + resource + "/";
            // A random object id keeps these rows apart from those of earlier runs.
            int objeto = new System.Random().Next(100000, 999999);
            var ids = new[] { objeto, objeto, objeto + 1 }.Select(o =>
                (string)api.Call(HttpMethod.Post, url + "Post", new JObject { ["Object_Id"] = o, ["Process"] = 7 })).ToList();

            var page = api.Get(url + "ListaSelAll?object_id=" + objeto + "&process=7");
            // Only the two rows with this object and process 7 count; the third row has objeto +
            // 1.
            Assert.Equal(2, (int)page["RowCount"]);
            // The list property is the resource name plus "s", and rows are expected in insertion
            // order.
            Assert.Equal(ids.Take(2), page[resource + "s"].Select(r => r["Clave"].ToString()));
            Assert.Equal(0, (int)api.Get(url + "ListaSelAll?object_id=" + objeto + "&process=8")["RowCount"]);

            var tunnel = api.Get(url + "ListaSelAllTunnel?startRowIndex=1&maximumRows=1&Where=" + System.Uri.EscapeDataString("Object_Id=" + objeto)
                + "&Order=" + System.Uri.EscapeDataString("Clave DESC") + "&user=" + Api.User + "&password=" + Api.Password);
            Assert.Equal(2, (int)tunnel["RowCount"]);
            // startRowIndex counts from 1. Page one of size one, sorted by Clave descending, must
            // hold the second row posted, while RowCount still counts both matches.
            Assert.Equal(new[] { ids[1] }, tunnel[resource + "s"].Select(r => r["Clave"].ToString()));
        }
    }
}
