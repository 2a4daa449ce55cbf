/*
 * Code-behind for a room's chat: each appearance reloads the room's messages into the list, the
 * send button posts the entry text as the signed-in user and reloads, and tapping a message opens
 * a modal direct conversation with its sender.
 */
using PSN_Chatter.DirectMessages.View;
using PSN_Chatter.Server.RestAPI;
using PSN_Chatter.Server.RestAPI.Model;
using Xamarin.Forms;

namespace PSN_Chatter.GroupChat.View
{
    public partial class GroupChatPage : ContentPage
    {
        private readonly int roomid;

        public GroupChatPage(string roomname, int roomid)
        {
            InitializeComponent();
            Title = roomname;
            this.roomid = roomid;
        }
        protected override void OnAppearing()
        {
            LoadMessages();
        }
        private async void LoadMessages()
        {
            // Replaces the whole items source, so each reload shows the server's current list
            // instead of appending.
            MessagesListView.ItemsSource = await PSNChatterAPI.GetRoomMessages(roomid);
        }
        private async void SendButton_OnClicked(object sender, System.EventArgs e)
        {
            // Blank or whitespace-only text is never posted.
            if (string.IsNullOrWhiteSpace(MessageEntry.Text))
            {
                return;
            }
            await PSNChatterAPI.SendRoomMessage(roomid, new Message { from = App.PSNID, image = App.PSNImage, text = MessageEntry.Text });
            // Runs only after the post completes; if the post throws, the text stays.
            MessageEntry.Text = "";
            LoadMessages();
        }
        private async void MessagesListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var message = (Message)e.Item;
            // The tapped message's sender is the other party; the signed-in user is the second id.
            await Navigation.PushModalAsync(new ChatPage(message.from, App.PSNID, message.image));
        }
    }
}
