/*
 * JSON shape of one chat message; the lower-case property names are the JSON keys.
 */
namespace PSN_Chatter.Server.RestAPI.Model
{
    public class Message
    {
        public string from { get; set; }
        public string to { get; set; }
        public string image { get; set; }
        public string text { get; set; }
    }
}
