/*
 * Checks that the difficulty filter on Platillos keeps the dishes linked to any listed difficulty,
 * and that an empty list filters nothing.
 */
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    public class PlatillosTests
    {
        [Fact]
        public void ListaSelAllPlatillosDificultadKeepsThePlatillosOfTheGivenDifficulties()
        {
            var api = Api.SignedIn();
            string Post(string resource, JObject record) => (string)api.Call(HttpMethod.Post, "api/" + resource + "/Post", record);
            string facil = Post("Dificultad_de_platillos", new JObject { ["Categoria"] = "Facil" });
            string dificil = Post("Dificultad_de_platillos", new JObject { ["Categoria"] = "Dificil" });
            string otra = Post("Dificultad_de_platillos", new JObject { ["Categoria"] = "Otra" });
            // Links the first dish to Facil and the other two to Dificil through
            // MS_Dificultad_Platillos.
            var platillos = new[] { facil, dificil, dificil }.Select(d =>
            {
                string p = Post("Platillos", new JObject { ["Nombre_de_Platillo"] = "P" + d });
                Post("MS_Dificultad_Platillos", new JObject { ["Dificultad"] = int.Parse(d), ["Platillo"] = int.Parse(p) });
                return p;
            }).ToList();

            // Keeps only this test's dishes, since the table holds rows from other tests and runs.
            string Folios(string folios) => string.Join(",", api.Get("api/Platillos/ListaSelAllPlatillosDificultad?conRelaciones=false&foliosDificultad=" + folios)
                .Select(p => p["Folio"].ToString()).Where(platillos.Contains));
            Assert.Equal(platillos[1] + "," + platillos[2], Folios(dificil));
            Assert.Equal(string.Join(",", platillos), Folios(facil + "," + dificil));
            // A difficulty with no dishes gives none, while an empty list returns all of them.
            Assert.Equal("", Folios(otra));
            Assert.Equal(string.Join(",", platillos), Folios(""));
        }
    }
}
