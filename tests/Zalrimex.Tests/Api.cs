/*
 * Test client for the running service. The address and credentials come from environment variables
 * with local fallbacks, and Login posts to the token endpoint. SignedIn logs in once, caches the
 * token and hands out fresh clients that carry it. Call checks the status and parses the answer.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

// The tests share one started service and read its bitácora: one at a time
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Zalrimex.Tests
{
    /// <summary>
    /// Client of the started service (README: ./start.sh); the user is the one .ci/run adds.
    /// </summary>
    public class Api
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("ZALRIMEX_URL") ?? "http://127.0.0.1:9000/";
        public static readonly string User = Environment.GetEnvironmentVariable("ZALRIMEX_USER") ?? "prueba";
        public static readonly string Password = Environment.GetEnvironmentVariable("ZALRIMEX_PASSWORD") ?? "prueba123";
        /// <summary>
        /// Shared by all instances and set on the first SignedIn, so the whole run uses one login.
        /// </summary>
        private static string token;

        public readonly HttpClient Client = new HttpClient { BaseAddress = new Uri(BaseUrl) };

        public static HttpResponseMessage Login(string user, string password)
        {
            // A bare client with no Authorization header, so the login itself is sent without a
            // token.
            return new HttpClient().PostAsync(BaseUrl + "api/Login/Token", Json(new { username = user, password = password })).Result;
        }

        public static Api SignedIn()
        {
            if (token == null)
                token = JsonConvert.DeserializeObject<string>(Login(User, Password).Content.ReadAsStringAsync().Result);
            var api = new Api();
            api.Client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            return api;
        }

        public static StringContent Json(object body)
        {
            return new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        }

        public HttpResponseMessage Send(HttpMethod method, string url, object body = null)
        {
            var request = new HttpRequestMessage(method, url);
            if (body != null)
                request.Content = Json(body);
            // Blocks on Result so the tests stay synchronous.
            return Client.SendAsync(request).Result;
        }

        /// <summary>Sends and returns the JSON answer, failing unless the status is the expected one.</summary>
        public JToken Call(HttpMethod method, string url, object body = null, HttpStatusCode expected = HttpStatusCode.OK)
        {
            var response = Send(method, url, body);
            string text = response.Content.ReadAsStringAsync().Result;
            if (response.StatusCode != expected)
                throw new Exception(method + " " + url + " answered " + (int)response.StatusCode + ": " + text);
            // An empty body, for example from an action that returns nothing, gives null instead
            // of a parse error.
            return text.Length == 0 ? null : JToken.Parse(text);
        }

        public JToken Get(string url)
        {
            return Call(HttpMethod.Get, url);
        }
    }
}
