using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using ElleNo;
using Newtonsoft.Json.Linq;

namespace Tests.ElleNoApi {
    /// <summary>
    /// The program's Web API, set up by its own configuration, in memory.
    /// </summary>
    public class Api {
        public readonly HttpConfiguration Config = new HttpConfiguration();
        private readonly HttpClient _client;

        public Api() {
            WebApiConfig.Register(Config);
            Config.EnsureInitialized();
            _client = new HttpClient(new HttpServer(Config)) { BaseAddress = new Uri("http://localhost/") };
        }

        /// <summary>
        /// Signed in through the sign-in stand-in as userId when it is given.
        /// </summary>
        public HttpResponseMessage Send(HttpMethod method, string path, string userId, string json = null) {
            var request = new HttpRequestMessage(method, path);
            if (userId != null) {
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(userId + ":")));
            }
            if (json != null) {
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            return _client.SendAsync(request).Result;
        }

        public static JToken Json(HttpResponseMessage response) {
            return JToken.Parse(response.Content.ReadAsStringAsync().Result);
        }
    }
}
