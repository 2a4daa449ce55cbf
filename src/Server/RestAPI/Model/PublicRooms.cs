/*
 * JSON shape of one public room: numeric id, name and image.
 */
namespace PSN_Chatter.Server.RestAPI.Model
{
    public class PublicRooms
    {
        public int id { get; set; }
        public string roomName { get; set; }
        public string roomImage { get; set; }
    }
}
