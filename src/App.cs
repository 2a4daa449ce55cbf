/*
 * Keeps the signed-in user's PSN id and image in static fields that pages read when sending or
 * opening chats, then shows a tabbed page holding the rooms page.
 */
using PSN_Chatter.Tabs.View;
using Xamarin.Forms;

namespace PSN_Chatter
{
    public class App : Application
    {
        public static string PSNID;
        public static string PSNImage;

        public App(string psnid, string psnimage)
        {
            PSNID = psnid;
            PSNImage = psnimage;
            MainPage = new TabbedPage { Children = { new RoomsPage() } };
        }
    }
}
