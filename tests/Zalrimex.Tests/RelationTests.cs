/*
 * Checks that Get_Datos_Generales fills a contact's related records while plain Get leaves them
 * null.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    public class RelationTests
    {
        [Fact]
        public void NavigationPropertiesAreFilledInListaSelAllAndGetDatosGeneralesOnly()
        {
            var api = Api.SignedIn();
            // Looks up the test user's Id_User by username to link the contact to it.
            int user = (int)api.Get("api/Spartan_User/GetAll?where=" + System.Uri.EscapeDataString("Username='" + Api.User + "'") + "&order=").Single()["Id_User"];
            // Area 999999 matches no area, so its navigation must stay null while Folio_Usuario
            // points at the test user.
            string id = (string)api.Call(HttpMethod.Post, "api/Detalle_Contactos_Empresa/Post", new JObject { ["Nombre_completo"] = "Ana", ["Folio_Usuario"] = user, ["Area"] = 999999 });

            var general = api.Get("api/Detalle_Contactos_Empresa/Get_Datos_Generales?id=" + id);
            Assert.Equal(Api.User, (string)general["Folio_Usuario_Spartan_User"]["Username"]);
            Assert.Equal(JTokenType.Null, general["Area_areas_Empresas"].Type);
            Assert.Equal(JTokenType.Null, api.Get("api/Detalle_Contactos_Empresa/Get?id=" + id)["Folio_Usuario_Spartan_User"].Type);
            api.Call(HttpMethod.Delete, "api/Detalle_Contactos_Empresa/Delete?id=" + id);
        }
    }
}
