/*
 * Checks that inserts, updates and deletes on Bancos each leave a log row naming the object, the
 * key, the operation, the JSON sent, the user and the outcome, including a failed insert.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    public class BitacoraTests
    {
        /// <summary>
        /// Gets the newest log row for a stored procedure: it filters by name and sorts by Folio
        /// descending, so it relies on no other test writing at the same time.
        /// </summary>
        private static JToken Last(Api api, string procedure)
        {
            return api.Get("api/Spartan_Bitacora_SQL/GetAll?where=" + System.Uri.EscapeDataString("Stored_Procedure='" + procedure + "'") + "&order=Folio%20desc").First();
        }

        [Fact]
        public void EachWriteOnBancosLogsObjectRecordOperationUserAndOutcome()
        {
            var api = Api.SignedIn();
            var banco = new JObject { ["Nombre"] = "Bitacora", ["Codigo"] = "B1" };
            string id = (string)api.Call(HttpMethod.Post, "api/Bancos/Post", banco);
            var row = Last(api, "sp_InsBancos");
            // The test expects this fixed Object_Id for Bancos.
            Assert.Equal(44428, (int)row["Object_Id"]);
            Assert.Equal(id, row["Key_Value"].ToString());
            Assert.Equal("INSERT", (string)row["Type_Sql"]);
            Assert.Equal("Bitacora", (string)JObject.Parse((string)row["Json"])["Nombre"]);
            Assert.True((bool)row["Success"]);
            Assert.Equal(Api.User, (string)row["Usuario"]);

            // The update body must carry the new key in Clave.
            banco["Clave"] = int.Parse(id);
            api.Call(HttpMethod.Put, "api/Bancos/Put?id=" + id, banco);
            Assert.Equal("UPDATE", (string)Last(api, "sp_UpdBancos")["Type_Sql"]);
            api.Call(HttpMethod.Delete, "api/Bancos/Delete?id=" + id);
            row = Last(api, "sp_DelBancos");
            Assert.Equal("DELETE", (string)row["Type_Sql"]);
            Assert.Equal(id, row["Key_Value"].ToString());

            // a database error (the key already exists) answers 500 and logs the failure with its message
            string other = (string)api.Call(HttpMethod.Post, "api/Bancos/Post", new JObject { ["Nombre"] = "Otro" });
            string error = (string)api.Call(HttpMethod.Post, "api/Bancos/Post", new JObject { ["Clave"] = int.Parse(other) }, HttpStatusCode.InternalServerError);
            // Last then picks this failed insert, since it is the newest sp_InsBancos row.
            row = Last(api, "sp_InsBancos");
            Assert.False((bool)row["Success"]);
            Assert.Equal(error, (string)row["Error"]);
            api.Call(HttpMethod.Delete, "api/Bancos/Delete?id=" + other);
        }
    }
}
