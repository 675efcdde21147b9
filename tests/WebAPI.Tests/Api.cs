using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WebAPI.Tests
{
    /// <summary>
    /// Calls the started program (start.sh) as its users do: http for the API, https for /token.
    /// </summary>
    public static class Api
    {
        public static readonly string Http = Environment.GetEnvironmentVariable("BACKEND_HTTP") ?? "http://127.0.0.1:8080/";
        public static readonly string Https = Environment.GetEnvironmentVariable("BACKEND_HTTPS") ?? "https://127.0.0.1:8443/";
        public const string User = "admin", Password = "Admin@12345";

        /// <summary>Users log in first; that first login is also what makes the program create its database.</summary>
        internal static readonly string Token = (string)JObject.Parse(TokenResponse(Https, User, Password).Content.ReadAsStringAsync().Result)["access_token"];

        /// <summary>The start command makes a self-signed certificate, so any is accepted.</summary>
        static HttpClient Client() => new HttpClient(new HttpClientHandler
        {
            AllowAutoRedirect = false,
            ServerCertificateCustomValidationCallback = delegate { return true; }
        }) { Timeout = TimeSpan.FromMinutes(5) };

        public static HttpResponseMessage TokenResponse(string baseUrl, string user, string password) =>
            Client().PostAsync(baseUrl + "token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "password", ["username"] = user, ["password"] = password
            })).Result;

        /// <summary>Sends a request with the bearer token (unless anonymous) and returns status and body.</summary>
        public static (HttpStatusCode Status, string Body) Send(HttpMethod method, string path, object body = null, bool anonymous = false)
        {
            var request = new HttpRequestMessage(method, Http + path.TrimStart('/'));
            if (!anonymous) request.Headers.Add("Authorization", "Bearer " + Token);
            if (body != null) request.Content = body as HttpContent ?? new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            using (var client = Client())
            {
                var response = client.SendAsync(request).Result;
                return (response.StatusCode, response.Content.ReadAsStringAsync().Result);
            }
        }

        public static JToken Get(string path, bool anonymous = false) => Json(Send(HttpMethod.Get, path, null, anonymous));
        public static JToken Post(string path, object body, bool anonymous = false) => Json(Send(HttpMethod.Post, path, body, anonymous));
        public static JToken Put(string path, object body) => Json(Send(HttpMethod.Put, path, body));
        public static JToken Delete(string path) => Json(Send(HttpMethod.Delete, path));

        /// <summary>The body as JSON; fails the test with the body when the call did not succeed.</summary>
        public static JToken Json((HttpStatusCode Status, string Body) r)
        {
            if ((int)r.Status >= 300) throw new Xunit.Sdk.XunitException($"{(int)r.Status}: {r.Body}");
            return string.IsNullOrEmpty(r.Body) ? null : JToken.Parse(r.Body);
        }

        /// <summary>A name no earlier run has used, so tests can run again on the same database.</summary>
        public static string Unique(string prefix) => prefix + DateTime.Now.ToString("MMddHHmmssfff");
    }
}
