/*
 * xUnit theory that finds each ApiController in the web API assembly declaring Post and Put, takes
 * its resource name, and drives its HTTP actions through the Api helper: create two sample
 * records, read, list, filter and page them, update, then delete. Sample builds JSON records from
 * the entity type taken by Post, with values tied to a random seed, and AssertRecord compares only
 * the fields a sample set. Optional actions such as GetAll, ListaSelAll, Put_Datos_Generales and
 * the GenerateID action are exercised only when the controller declares them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalrimex.Tests
{
    /// <summary>
    /// Walks the CRUD of every resource controller in the build (a controller with Post and Put actions), through the actions it has.
    /// </summary>
    public class ResourceCrudTests
    {
        /// <summary>
        /// Each theory case is the type name with its last ten characters stripped, so
        /// FooController yields Foo; cases are sorted by name.
        /// </summary>
        public static IEnumerable<object[]> Controllers()
        {
            return typeof(oAuth.WebApi.WebApiConfig).Assembly.GetTypes()
                .Where(t => typeof(ApiController).IsAssignableFrom(t) && t.GetMethod("Post") != null && t.GetMethod("Put") != null)
                .Select(t => new object[] { t.Name.Substring(0, t.Name.Length - "Controller".Length) })
                .OrderBy(n => (string)n[0]);
        }

        /// <summary>
        /// Matches by name only, across every overload.
        /// </summary>
        private static bool Has(Type controller, string action)
        {
            return controller.GetMethods().Any(m => m.Name == action);
        }

        private static Type Controller(string name)
        {
            // Single throws unless exactly one matching controller exists.
            return typeof(oAuth.WebApi.WebApiConfig).Assembly.GetTypes().Single(t => t.Name == name + "Controller" && typeof(ApiController).IsAssignableFrom(t));
        }

        /// <summary>A record of the entity with a value for each scalar property, and the key when an id is given.</summary>
        private static JObject Sample(Type entity, PropertyInfo key, string seed, string id = null)
        {
            var record = new JObject();
            // The key is set only when an id is given, converted to the key property's type.
            if (id != null)
                record[key.Name] = JToken.FromObject(Convert.ChangeType(id, key.PropertyType));
            foreach (var p in entity.GetProperties().Where(p => p != key))
            {
                var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                // Strings get the first three letters of the property name plus the seed; numbers
                // get the seed length, so the seeds "a"+8 and "bb"+8 give 9 and 10; dates use that
                // length as the day, and decimals the length plus 0.5. Properties of other types
                // are left out.
                if (t == typeof(string)) record[p.Name] = p.Name.Substring(0, Math.Min(3, p.Name.Length)) + seed;
                else if (t == typeof(int) || t == typeof(short) || t == typeof(long)) record[p.Name] = seed.Length;
                else if (t == typeof(DateTime)) record[p.Name] = new DateTime(2024, 1, seed.Length);
                else if (t == typeof(bool)) record[p.Name] = true;
                else if (t == typeof(decimal)) record[p.Name] = seed.Length + 0.5m;
            }
            return record;
        }

        private static void AssertRecord(JObject expected, JToken actual)
        {
            // Only properties present in expected are compared, as strings; extra fields in the
            // response are ignored.
            foreach (var p in expected.Properties())
                Assert.Equal(p.Value.ToString(), actual[p.Name].ToString());
        }

        [Theory]
        [MemberData(nameof(Controllers))]
        public void Crud(string name)
        {
            var api = Api.SignedIn();
            var controller = Controller(name);
            Type entity = controller.GetMethod("Post").GetParameters()[0].ParameterType;
            // Single requires exactly one [Key] property on the entity.
            PropertyInfo key = entity.GetProperties().Single(p => p.IsDefined(typeof(KeyAttribute)));
            // The seed is eight hex characters from a new Guid.
            string url = "api/" + name + "/", seed = Guid.NewGuid().ToString("N").Substring(0, 8);
            // a string key (Spartan_Settings) comes from the client; numeric keys come from the database
            bool clientKey = key.PropertyType == typeof(string);
            var first = Sample(entity, key, "a" + seed, clientKey ? "a" + seed : null);
            var second = Sample(entity, key, "bb" + seed, clientKey ? "bb" + seed : null);

            // Post returns the new key, read here as a string.
            string id1 = (string)api.Call(HttpMethod.Post, url + "Post", first);
            string id2 = (string)api.Call(HttpMethod.Post, url + "Post", second);
            AssertRecord(first, api.Get(url + "Get?id=" + id1));
            if (Has(controller, "GetAll"))
            {
                var all = api.Get(url + "GetAll").Select(r => r[key.Name].ToString()).ToList();
                Assert.Contains(id1, all);
                Assert.Contains(id2, all);
                Assert.Contains(id2, api.Get(url + "GetAllComplete").Select(r => r[key.Name].ToString()));

                // A qualified column and an IN list of quoted literals exercise the validated
                // where path.
                string both = name + "." + key.Name + " in ('" + id1 + "','" + id2 + "')";
                var filtered = api.Get(url + "GetAll?where=" + Uri.EscapeDataString(both) + "&order=" + key.Name + "%20desc");
                // Descending key order must put the second record before the first.
                Assert.Equal(new[] { id2, id1 }, filtered.Select(r => r[key.Name].ToString()));
                // where and order name only this table's columns: a subquery on another table is refused
                Assert.Equal(HttpStatusCode.InternalServerError, api.Send(HttpMethod.Get, url + "GetAll?where="
                    + Uri.EscapeDataString(key.Name + " IN (SELECT Id_User FROM Spartan_User)") + "&order=").StatusCode);
                Assert.Equal(HttpStatusCode.InternalServerError, api.Send(HttpMethod.Get, url + "GetAll?where=&order="
                    + Uri.EscapeDataString("(SELECT COUNT(*) FROM Spartan_User)")).StatusCode);
                if (controller.GetMethods().Any(m => m.Name == "ListaSelAll" && m.GetParameters().Any(p => p.Name == "startRowIndex")))
                {
                    // startRowIndex 2 with one row over the two filtered ids, ordered by key,
                    // should return only the second record, while RowCount counts both.
                    var page = api.Get(url + "ListaSelAll?startRowIndex=2&maximumRows=1&where=" + Uri.EscapeDataString(both) + "&order=" + key.Name);
                    Assert.Equal(2, (int)page["RowCount"]);
                    AssertRecord(second, page[name + "s"].Single());
                }
            }

            // Seed "c"+8 keeps length 9, so only string fields differ from the first sample.
            first = Sample(entity, key, "c" + seed, id1);
            Assert.Equal(id1, (string)api.Call(HttpMethod.Put, url + "Put?id=" + id1, first));
            AssertRecord(first, api.Get(url + "Get?id=" + id1));
            // The URL names id2 while the body carries id1, and the call must answer BadRequest.
            api.Call(HttpMethod.Put, url + "Put?id=" + id2, first, HttpStatusCode.BadRequest);

            if (Has(controller, "Put_Datos_Generales"))
            {
                second = Sample(entity, key, "dd" + seed, id2);
                Assert.Equal(id2, (string)api.Call(HttpMethod.Put, url + "Put_Datos_Generales", second));
                AssertRecord(second, api.Get(url + "Get?id=" + id2));
                // Get_Datos_Generales copies the fields its controller names
                var general = (JObject)api.Get(url + "Get_Datos_Generales?id=" + id2);
                Assert.Equal(id2, general[key.Name].ToString());
                // Only fields set in the sample and non-null in the response are compared.
                Assert.All(general.Properties().Where(p => second[p.Name] != null && p.Value.Type != JTokenType.Null), p => Assert.Equal(second[p.Name].ToString(), p.Value.ToString()));
            }
            var ids = new List<string> { id1, id2 };
            if (Has(controller, name + "GenerateID"))
            {
                // A record created by the GenerateID action joins ids, so it is deleted with the
                // others.
                ids.Add((string)api.Get(url + name + "GenerateID"));
                Assert.NotEqual(JTokenType.Null, api.Get(url + "Get?id=" + ids[2]).Type);
            }

            // Delete(id, role) of the Spartan_User_Rule_* controllers has its own test
            if (!Has(controller, "Delete") || controller.GetMethod("Delete").GetParameters().Length > 1)
                return;
            // Each delete must report true; afterwards Get returns null and deleting again reports
            // false.
            foreach (var id in ids)
                Assert.True(bool.Parse(api.Call(HttpMethod.Delete, url + "Delete?id=" + id).ToString()));
            Assert.Equal(JTokenType.Null, api.Get(url + "Get?id=" + id1).Type);
            Assert.False(bool.Parse(api.Call(HttpMethod.Delete, url + "Delete?id=" + id1).ToString()));
        }
    }
}
