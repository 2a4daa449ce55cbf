// Stand-in for the phone: its sign-in hands in the user's PSN id and avatar URL.
using PSN_Chatter;
using System;
using System.Linq;
using System.Threading;
using Xamarin.Forms;

Platform.Init();
var app = new App(args[0], args[1]);
app.MainPage.SendAppearing();
var page = (ContentPage)((TabbedPage)app.MainPage).CurrentPage;
while (page.Content == null)
{
    Thread.Sleep(50);
}
Console.WriteLine(page.Title);
foreach (var label in ((Grid)page.Content).Children.OfType<StackLayout>().SelectMany(s => s.Children).OfType<Label>())
{
    Console.WriteLine(label.Text);
}
