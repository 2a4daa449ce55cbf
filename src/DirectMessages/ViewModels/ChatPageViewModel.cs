/*
 * Holds one direct conversation's messages for binding: construction starts a background load that
 * tells the page through MessagingCenter to show its indicator, fills the collection, then hides
 * the indicator and asks for a scroll to the end.
 */
using PSN_Chatter.DirectMessages.Service;
using PSN_Chatter.Server.RestAPI.Model;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace PSN_Chatter.DirectMessages.ViewModels
{
    public class ChatPageViewModel
    {
        public ObservableCollection<Message> Messages { get; } = new ObservableCollection<Message>();
        public string PSNImage { get; }

        public ChatPageViewModel(string frompsnid, string psnid, string psnimage)
        {
            PSNImage = psnimage;
            LoadMessages(frompsnid, psnid);
        }
        /// <summary>
        /// The constructor returns before the fetch ends, so messages arrive in the collection
        /// later.
        /// </summary>
        private async void LoadMessages(string frompsnid, string psnid)
        {
            MessagingCenter.Send(this, "ShowIndicator", true);
            foreach (Message message in await DirectMessageService.GetMessages(frompsnid, psnid))
            {
                Messages.Add(message);
            }
            MessagingCenter.Send(this, "ShowIndicator", false);
            // Sent only after every message is added, so the scroll can reach the last one.
            MessagingCenter.Send(this, "ScrollBottom");
        }
    }
}
