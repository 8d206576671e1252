// The start: runs the app on a phone stand-in in the console. Settings: DOAA_DATA (the data
// folder, by default "data" beside the program) and DOAA_THEME (light or dark).
using Doaa.Phone;
using Plugin.Clipboard;
using Plugin.Share;
using System;
using System.IO;
using Xamarin.Forms;

string dataFolder = Environment.GetEnvironmentVariable("DOAA_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data");
var theme = Environment.GetEnvironmentVariable("DOAA_THEME") == "dark" ? OSAppTheme.Dark : OSAppTheme.Light;

PhoneHead.Toast += message => Console.WriteLine("Toast: " + message);
CrossShare.Current.Shared += (s, message) => Console.WriteLine($"Share sheet: {message.Title}: {message.Text}");
PhoneHead.Init(dataFolder, theme);

Screen screen;
lock (PhoneHead.MainThread)
{
    new Doaa.App();
    screen = new Screen(Console.Out);
    screen.Show();
}

string copied = null;
string line;
while (!PhoneHead.Closed && (line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    lock (PhoneHead.MainThread)
    {
        try
        {
            if (!screen.Do(line))
                break;
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
        }
        if (CrossClipboard.Current.GetText() != copied)
            Console.WriteLine("Copied: " + (copied = CrossClipboard.Current.GetText()));
        if (!PhoneHead.Closed)
            screen.Show();
    }
}
Console.WriteLine("The app is closed.");
