/*
 * Wraps HTTP calls to the member API. The three public methods pass their method, body and bearer
 * token to SendAsync, which moves the request onto ApiAddress, sends the body as JSON and reads
 * the reply into the requested type. Failures from a thrown exception and from a non-success
 * status both end up in the tuple, so callers check Item3 instead of catching. One HttpClient
 * serves all calls.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using TeltaRel.Model;
using TeltaRel.Model.ResponseObject;

namespace TeltaRel.Service_Point
{
    /// <summary>
    /// Calls to the club's member API. Each call gives (reply, error text, reply received): when
    /// Item3 is false, Item1 is null and Item2 tells why.
    /// </summary>
    public sealed class Services
    {
        /// <summary>
        /// Shared by every call, as HttpClient is meant to be reused rather than created per
        /// request.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public static Services Instance { get; } = new Services();

        /// <summary>
        /// Every request goes to the path of the address its caller names, on this host.
        /// </summary>
        public static string ApiAddress { get; set; } = "https://api.memberclub.example/";

        public Task<Tuple<MemberResponse, string, bool>> PostRegisterationService(string url, RegisterationModel signup)
        {
            return SendAsync<MemberResponse>(HttpMethod.Post, url, signup, null);
        }

        public Task<Tuple<MemberResponse, string, bool>> PostLoginService(string url, string email, string password)
        {
            return SendAsync<MemberResponse>(HttpMethod.Post, url, new { Email = email, Password = password }, null);
        }

        public Task<Tuple<List<ReservationModel>, string, bool>> GetReservationService(string url, string token)
        {
            return SendAsync<List<ReservationModel>>(HttpMethod.Get, url, null, token);
        }

        private async Task<Tuple<T, string, bool>> SendAsync<T>(HttpMethod method, string url, object body, string token)
        {
            try
            {
                // Only the path and query of url are kept, and because that path is absolute it
                // also replaces any path inside ApiAddress; the host url named is dropped. A
                // relative url makes new Uri throw, which lands in the catch below.
                var request = new HttpRequestMessage(method, new Uri(new Uri(ApiAddress), new Uri(url).PathAndQuery));
                if (body != null)
                    request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
                if (token != null)
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

                var response = await client.SendAsync(request);
                // For example, a 401 gives Item2 "401 Unauthorized"; the body is not read.
                if (!response.IsSuccessStatusCode)
                    return Tuple.Create(default(T), $"{(int)response.StatusCode} {response.ReasonPhrase}", false);

                // Malformed JSON throws here and is reported by the catch just like a network
                // failure.
                var reply = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                return Tuple.Create(reply, string.Empty, true);
            }
            catch (Exception ex)
            {
                return Tuple.Create(default(T), ex.Message, false);
            }
        }
    }
}
