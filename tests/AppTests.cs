/*
 * Drives the app's pages headlessly against the REST server at BaseAddress, polling with Until for
 * loads that finish in the background. xUnit runs the constructor before each test, so every test
 * gets a new App with the static user id and image the pages read.
 */
using PSN_Chatter.DirectMessages.View;
using PSN_Chatter.GroupChat.View;
using PSN_Chatter.Server.RestAPI;
using PSN_Chatter.Server.RestAPI.Model;
using PSN_Chatter.Tabs.View;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

namespace PSN_Chatter.Tests
{
    public class AppTests
    {
        private readonly App app;

        public AppTests()
        {
            Platform.Init();
            app = new App("Tester_1", "http://example.com/me.png");
        }

        /// <summary>
        /// Polls every 50 ms up to 100 times, about five seconds, then asserts once more so a
        /// timeout fails the test.
        /// </summary>
        private static async Task Until(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                await Task.Delay(50);
            }
            Assert.True(done());
        }

        [Fact]
        public async Task RoomsTabLaysOutTheRoomsAndOpensOneOnTap()
        {
            var page = Assert.IsType<RoomsPage>(((TabbedPage)app.MainPage).Children.Single());
            app.MainPage.SendAppearing();
            // Content stays null until the rooms are laid out, so the test waits for it.
            await Until(() => page.Content != null);
            var grid = (Grid)page.Content;
            var rooms = new[] { "Lobby", "Trophies", "Racing", "Shooters", "RPG" };

            // The first child spans all four columns, so the room stacks start at index 1.
            Assert.Equal(4, Grid.GetColumnSpan(grid.Children[0]));
            for (int i = 0; i < rooms.Length; i++)
            {
                var room = (StackLayout)grid.Children[i + 1];
                Assert.Equal(rooms[i], ((Label)room.Children[1]).Text);
                // Rooms fill four columns per row below that first row; for example the fifth
                // room, i = 4, lands at column 0, row 2.
                Assert.Equal(i % 4, Grid.GetColumn(room));
                Assert.Equal(1 + i / 4, Grid.GetRow(room));
            }
            Assert.True(page.SendBackButtonPressed());

            // Child 5 is the fifth room, RPG, and child 0 of its stack is the picture carrying the
            // tap recognizer.
            var picture = ((StackLayout)grid.Children[5]).Children[0];
            ((TapGestureRecognizer)picture.GestureRecognizers[0]).SendTapped(picture);
            Assert.Equal("RPG", Assert.IsType<GroupChatPage>(page.Navigation.ModalStack.Last()).Title);

            var address = PSNChatterAPI.BaseAddress;
            // A port with no server makes the reload on appearing fail; the real address is
            // restored straight after for later requests.
            PSNChatterAPI.BaseAddress = "http://localhost:1/";
            page.SendDisappearing();
            page.SendAppearing();
            PSNChatterAPI.BaseAddress = address;
            // Passes once the page replaces the grid after the failed reload.
            await Until(() => page.Content != grid);
        }

        [Fact]
        public async Task GroupChatListsSendsAndOpensADirectConversation()
        {
            var page = new GroupChatPage("Lobby", 1);
            var list = page.FindByName<ListView>("MessagesListView");
            var entry = page.FindByName<Entry>("MessageEntry");
            var send = page.FindByName<Button>("SendButton");
            page.SendAppearing();
            // ItemsSource stays null until the first fetch returns.
            await Until(() => list.ItemsSource != null);
            var shown = list.ItemsSource.Cast<Message>().ToList();
            Assert.Equal(new[] { "Trophy hunt?", "Count me in!" }, shown.Take(2).Select(m => m.text));

            // Whitespace-only text is not sent, so only Hello should reach the server.
            entry.Text = " ";
            send.SendClicked();
            entry.Text = "Hello";
            send.SendClicked();
            await Until(() => list.ItemsSource.Cast<Message>().Skip(shown.Count).Any(m => m.text == "Hello"));
            // Single also proves the blank entry was never posted.
            Assert.Equal("Tester_1", list.ItemsSource.Cast<Message>().Skip(shown.Count).Single().from);
            Assert.Equal("", entry.Text);

            // Tapping the first row opens a modal ChatPage with that message's sender.
            list.NotifyRowTapped(0);
            Assert.IsType<ChatPage>(page.Navigation.ModalStack.Last());
        }

        [Fact]
        public async Task ChatPageShowsBothDirectionsAndHidesTheIndicator()
        {
            var page = new ChatPage("PixelKnight", "NightOwl_92", "http://example.com/pk.png");
            // Cast is lazy, so each later count reads the collection as it is then.
            var list = page.FindByName<ListView>("MessagesListView").ItemsSource.Cast<Message>();
            var indicator = page.FindByName<ActivityIndicator>("activityIndicator");

            // No appearing event is sent; the test waits until all three messages are present and
            // the indicator is hidden.
            await Until(() => list.Count() == 3 && !indicator.IsVisible);
            // Messages from both directions come back in one list, in this order.
            Assert.Equal(new[] { "Co-op tonight?", "Sure, at nine.", "Deal." }, list.Select(m => m.text));
        }
    }
}
