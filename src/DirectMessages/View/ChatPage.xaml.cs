/*
 * Shows a chat conversation, binding the page to a view model built from the three constructor
 * strings. It listens for two messages from any ChatPageViewModel: "ScrollBottom" scrolls the list
 * to its last message, and "ShowIndicator" shows or hides the activity indicator. Both handlers do
 * their UI work on the main thread.
 */
using PSN_Chatter.DirectMessages.Service;
using PSN_Chatter.DirectMessages.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PSN_Chatter.DirectMessages.View
{
    public partial class ChatPage : ContentPage
    {
        private ChatPageViewModel viewModel;
        public ChatPage(string psnid, string frompsnid, string psnimage)
        {
            InitializeComponent();
            // Subscriptions come before the view model is created, so messages it sends from its
            // constructor are still caught.
            MessagingCenter.Subscribe<ChatPageViewModel>(this, "ScrollBottom", (p) =>
            {
                ScrollToBottom(p);
            });
            MessagingCenter.Subscribe<ChatPageViewModel, bool>(this, "ShowIndicator", (ChatPageViewModel sender, bool arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var indicator = this.FindByName<ActivityIndicator>("activityIndicator");
                    indicator.IsRunning = arg;
                    indicator.IsVisible = arg;
                });

            });
            viewModel = new ChatPageViewModel(frompsnid, psnid, psnimage);
            BindingContext = viewModel;
        }
        private void MyListView_OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection keeps a tapped message from staying highlighted.
            MessagesListView.SelectedItem = null;
        }

        private void MyListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            MessagesListView.SelectedItem = null;
        }
        private void ScrollToBottom(ChatPageViewModel p)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A null ItemsSource makes Cast throw ArgumentNullException, which is
                    // swallowed below; an empty list gives null and no scroll.
                    object lastItem = MessagesListView.ItemsSource.Cast<Object>().LastOrDefault();
                    if (lastItem != null)
                    {
                        MessagesListView.ScrollTo(lastItem, ScrollToPosition.End, false);
                    }
                }
                catch (ArgumentNullException) { }
            });
        }

    }
}
