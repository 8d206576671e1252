/*
 * Serializes an object as a JSON POST body, optionally with a bearer token, and deserializes the
 * JSON answer as the same type T. The request and response shapes must therefore match. One static
 * HttpClient is shared by every instance and call.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace Doaa.Repository
{
    /// <summary>
    /// REST helper over HttpClient; bodies and answers are JSON.
    /// </summary>
    public class GenericRepository
    {
        private static readonly HttpClient httpClient = new HttpClient();

        public async Task<T> PostAsync<T>(string uri, T data, string authToken = "")
        {
            var request = new HttpRequestMessage(HttpMethod.Post, uri)
            {
                Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json")
            };
            // A null or empty token sends no Authorization header.
            if (!string.IsNullOrEmpty(authToken))
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authToken);

            var response = await httpClient.SendAsync(request);
            // A non-success status throws HttpRequestException before the body is read, so nothing
            // is deserialized.
            response.EnsureSuccessStatusCode();
            string json = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
