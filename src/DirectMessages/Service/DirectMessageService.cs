/*
 * Fetches a two-person conversation by passing both ids as repeated from and to query parameters,
 * so messages in either direction match.
 */
using PSN_Chatter.Server.RestAPI;
using PSN_Chatter.Server.RestAPI.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PSN_Chatter.DirectMessages.Service
{
    public static class DirectMessageService
    {
        public static Task<List<Message>> GetMessages(string frompsnid, string psnid) =>
            PSNChatterAPI.Get<List<Message>>($"messages?from={frompsnid}&from={psnid}&to={frompsnid}&to={psnid}");
    }
}
