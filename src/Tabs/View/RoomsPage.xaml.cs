/*
 * Shows the public chat rooms as a four-column grid of tappable round images. Each time the page
 * appears, OnAppearing builds a new grid with a header row, awaits the room list from
 * PSNChatterAPI, adds one cell per room and then replaces the page content. Tapping a room's image
 * calls GoToRoom, which opens that room's GroupChatPage modally. The page also handles the back
 * button itself.
 */
using PSN_Chatter.GroupChat.View;
using PSN_Chatter.Server.RestAPI;
using PSN_Chatter.Server.RestAPI.Model;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PSN_Chatter.Tabs.View
{
    public partial class RoomsPage : ContentPage
    {
        public RoomsPage()
        {
            InitializeComponent();
            Title = "Chat Rooms"; 
        } 
        /// <summary>
        /// Runs on every appearance, so the whole grid and the room request are rebuilt each time,
        /// for example after returning from a modal chat.
        /// </summary>
        protected async override void OnAppearing()
        {
            Grid grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = 
                {
                    new RowDefinition { Height = new GridLength(70, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(100, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(100, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(100, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(100, GridUnitType.Absolute) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                }
            };
            // The header spans columns 0 to 3 in row 0, because the right and bottom arguments are
            // exclusive.
            grid.Children.Add(new StackLayout
            {
                Padding = new Thickness(15, 12, 0, 30),
                Children =
                {
                    new Label
                    {
                        Text = "Public rooms are open to anyone. \nClick on one to join in on the conversation!",
                        FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                        HorizontalOptions = LayoutOptions.Center,
                        HorizontalTextAlignment = TextAlignment.Center
                    }
                }
            }, 0, 4, 0, 1);

            List<PublicRooms> publicRooms = new List<PublicRooms>();
            // Any failure of the request is swallowed and the list stays empty, so the page then
            // shows only the header.
            try
            {
                publicRooms = await PSNChatterAPI.GetPublicRooms();
            }
            catch (Exception) { }
            int i = 0;
            int row = 1;
            foreach (PublicRooms room in publicRooms)
            {
                var tapToLoadChat = new TapGestureRecognizer();
                // Since C# 5 the foreach variable is fresh on each pass, so each handler opens its
                // own room.
                tapToLoadChat.Tapped += (s,e) =>
                {
                    GoToRoom(room.roomName, room.id);
                };

                // Rooms fill rows from 1 onward, four per row: when i is 5, the cell goes in
                // column 1, and row has already moved from 1 to 2.
                grid.Children.Add(new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        new ImageCircle.Forms.Plugin.Abstractions.CircleImage
                        {
                            BorderColor = Color.White,
                            BorderThickness = 0,
                            HeightRequest = 75,
                            WidthRequest = 75,
                            Aspect = Aspect.AspectFill,
                            HorizontalOptions = LayoutOptions.Center,
                            Source = room.roomImage,
                            GestureRecognizers =
                            {
                            tapToLoadChat,
                            }
                        }, 
                        new Label
                        {
                            Text = room.roomName,
                            HorizontalOptions = LayoutOptions.Center,
                            Margin = new Thickness(0, 5, 0, 5)
                        }
                    }
                }, i % 4, row);

                i++;
                // The row advances after every fourth room, because i was incremented just before
                // this check.
                if (i%4 == 0)
                {
                    row++;
                }

            }

            // The arguments are ordered iOS, Android, WinPhone, so only iOS gets 20 units of top
            // padding.
            Padding = new Thickness(10, Device.OnPlatform<int>(20, 0, 0), 10, 5);
            Content = grid;
        }
        /// <summary>
        /// Returning true marks the back press as handled, so the hardware back button does not
        /// leave this page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
        public async void GoToRoom(string roomname, int roomid)
        {
            // A modal push gives GroupChatPage the room's name and id.
            await Navigation.PushModalAsync(new GroupChatPage(roomname, roomid));
        }
    }
}
