/*
 * Wraps one shared HttpClient for the REST server: typed helpers build paths under BaseAddress,
 * GET responses are parsed from JSON into the requested type, and POST bodies go out as UTF-8
 * JSON.
 */
using Newtonsoft.Json;
using PSN_Chatter.Server.RestAPI.Model;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace PSN_Chatter.Server.RestAPI
{
    public static class PSNChatterAPI
    {
        /// <summary>
        /// Public and mutable; each request reads it when it is built, so a change redirects later
        /// calls.
        /// </summary>
        public static string BaseAddress = "http://localhost:3000/";
        private static readonly HttpClient client = new HttpClient();

        public static Task<List<PublicRooms>> GetPublicRooms() => Get<List<PublicRooms>>("rooms");

        public static Task<List<Message>> GetRoomMessages(int roomid) => Get<List<Message>>($"rooms/{roomid}/messages");

        public static Task SendRoomMessage(int roomid, Message message) => Post($"rooms/{roomid}/messages", message);

        /// <summary>
        /// GetStringAsync throws on a non-success status, so callers get an exception rather than a
        /// parsed value.
        /// </summary>
        public static async Task<T> Get<T>(string path) =>
            JsonConvert.DeserializeObject<T>(await client.GetStringAsync(BaseAddress + path));
        /// <summary>
        /// EnsureSuccessStatusCode turns a non-success reply into an exception for the awaiting
        /// caller.
        /// </summary>
        private static async Task Post(string path, object value)
        {
            var content = new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
            (await client.PostAsync(BaseAddress + path, content)).EnsureSuccessStatusCode();
        }
    }
}
