/*
 * Logs in at the token endpoint under the DBBaseURL setting and returns the token as a Bearer
 * Authorization header.
 */
using System.Configuration;
using System.Net;
using System.Web.Script.Serialization;

namespace oAuth.WebAPI.Consumer
{
    /// <summary>
    /// Pide un token al endpoint de este servidor (DBBaseURL) y arma las cabeceras de los tunnels
    /// </summary>
    public static class TokenManager
    {
        public static WebHeaderCollection GetAuthenticationHeader(string user, string password)
        {
            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                var serializer = new JavaScriptSerializer();
                string login = serializer.Serialize(new { username = user, password = password });
                // DBBaseURL is joined directly to the path, so it must end in a slash. The answer
                // is a JSON string, hence the Deserialize, and a refused login (401) makes
                // UploadString throw a WebException.
                string token = serializer.Deserialize<string>(client.UploadString(ConfigurationManager.AppSettings["DBBaseURL"] + "api/Login/Token", login));

                var headers = new WebHeaderCollection();
                headers[HttpRequestHeader.Authorization] = "Bearer " + token;
                return headers;
            }
        }
    }
}
