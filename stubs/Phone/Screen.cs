// Stand-in for the phone's screen and touch: prints what the shown page holds, numbers what can be
// tapped, and turns typed commands into taps, back presses, search text, swipes, theme changes and
// push notifications.
using Doaa.Contracts.Services.General;
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Doaa.Phone
{
    public class Screen
    {
        private readonly TextWriter output;
        private readonly List<Action> taps = new List<Action>();
        private List<Page> shown = new List<Page>();
        private AlertArguments alert;

        public Screen(TextWriter output)
        {
            this.output = output;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) =>
            {
                alert = args;
                output.WriteLine($"Dialog: {args.Title} {args.Message}");
                if (args.Accept != null)
                    output.WriteLine("  [1] " + args.Accept);
                output.WriteLine("  [2] " + args.Cancel);
            });
        }

        public Page Current => shown.LastOrDefault();

        /// <summary>
        /// Does one typed command; returns false when the phone's back button was not handled, so
        /// the program ends.
        /// </summary>
        public bool Do(string line)
        {
            var words = line.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1] : "";
            if (int.TryParse(words[0], out int number))
            {
                // An open dialog takes any number before any tap does. Only 1 accepts, and only
                // when the dialog has an accept button.
                if (alert != null)
                {
                    var args = alert;
                    alert = null;
                    args.SetResult(number == 1 && args.Accept != null);
                }
                else if (number >= 1 && number <= taps.Count)
                    taps[number - 1]();
                else
                    output.WriteLine("Nothing numbered " + number);
                return true;
            }
            switch (words[0])
            {
                case "menu":
                    if (Application.Current.MainPage is MasterDetailPage menu)
                        menu.IsPresented = true;
                    break;
                case "back":
                    return Application.Current.MainPage.SendBackButtonPressed();
                case "search":
                    var searchBar = Views(Current).OfType<SearchBar>().FirstOrDefault();
                    if (searchBar != null)
                        searchBar.Text = argument;
                    else
                        (Current as ISearchPage)?.OnSearchBarTextChanged(argument);
                    break;
                case "swipe":
                    var direction = (SwipeDirection)Enum.Parse(typeof(SwipeDirection), argument, true);
                    foreach (var view in Views(Current).ToList())
                        foreach (var swipe in view.GestureRecognizers.OfType<SwipeGestureRecognizer>().Where(g => g.Direction == direction))
                            swipe.SendSwiped(view, direction);
                    break;
                case "theme":
                    var theme = argument == "dark" ? OSAppTheme.Dark : OSAppTheme.Light;
                    PhoneHead.Platform.RequestedTheme = theme;
                    Application.Current.TriggerThemeChanged(new AppThemeChangedEventArgs(theme));
                    break;
                case "page":
                    var type = typeof(App).Assembly.GetType("Doaa.Views." + argument) ?? typeof(App).Assembly.GetType("Doaa." + argument);
                    if (type == null)
                        output.WriteLine("No page " + argument);
                    else
                        shown.OfType<NavigationPage>().LastOrDefault()?.PushAsync((Page)Activator.CreateInstance(type));
                    break;
                case "notify":
                    CrossFirebasePushNotification.Current.Receive(new Dictionary<string, object> { ["MessageID"] = argument });
                    break;
                case "open":
                    CrossFirebasePushNotification.Current.Open(new Dictionary<string, object> { ["MessageID"] = argument });
                    break;
                default:
                    output.WriteLine("Commands: NUMBER, menu, back, search TEXT, swipe left|right|up|down, theme dark|light, notify ID, open ID, page NAME");
                    break;
            }
            return true;
        }

        /// <summary>
        /// Shows the main page as a renderer would: the pages on screen are platform enabled and
        /// appear, those no longer shown disappear; then prints the visible page.
        /// </summary>
        public void Show()
        {
            var pages = new List<Page>();
            for (Page page = Application.Current.MainPage; page != null;)
            {
                pages.Add(page);
                page.IsPlatformEnabled = true;
                page = page is MasterDetailPage menu ? (menu.IsPresented ? menu.Master : menu.Detail)
                    : page is NavigationPage navigation ? navigation.CurrentPage : null;
            }
            foreach (var page in shown.Except(pages))
                page.SendDisappearing();
            foreach (var page in pages)
                page.SendAppearing();
            shown = pages;

            taps.Clear();
            output.WriteLine("== " + Current.Title + (Current.BackgroundImageSource != null ? " (background image)" : "") + (Current.IsBusy ? " (busy)" : ""));
            if (Current is ContentPage content)
                Print(content.Content, "  ");
        }

        private void Print(View view, string indent)
        {
            if (view == null || !view.IsVisible)
                return;
            var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            if (view is Button button)
            {
                taps.Add(button.SendClicked);
                output.WriteLine($"{indent}[{taps.Count}] {button.Text}");
                return;
            }
            if (tap != null)
            {
                taps.Add(() => tap.SendTapped(view));
                var words = Views(view).Select(Describe).Where(text => !string.IsNullOrWhiteSpace(text)).ToList();
                if (words.Count == 0)
                    words.Add(tap.Command != null ? "command " + tap.CommandParameter : "");
                output.WriteLine($"{indent}[{taps.Count}] {string.Join(" | ", words)}");
                return;
            }
            string text = Describe(view);
            if (!string.IsNullOrWhiteSpace(text))
                output.WriteLine(indent + text);
            foreach (var child in Children(view))
                Print(child, view is Layout ? indent : indent + "  ");
        }

        private static string Describe(View view)
        {
            switch (view)
            {
                case Label label:
                    return label.Text;
                case SearchBar searchBar:
                    return $"search: {searchBar.Text} ({searchBar.Placeholder})";
                case Entry entry:
                    return "entry: " + entry.Text;
                case Slider slider:
                    return $"slider: {slider.Value:0} of {slider.Maximum:0}";
                case Image image when image.Source is FileImageSource file:
                    return file.File;
                case Image image when image.Source is FontImageSource font:
                    return "icon " + string.Join("", font.Glyph.Select(c => ((int)c).ToString("X4")));
                default:
                    return null;
            }
        }

        private static IEnumerable<View> Children(View view)
        {
            switch (view)
            {
                case Layout<View> layout:
                    return layout.Children;
                case ScrollView scroll:
                    return new[] { scroll.Content };
                case ContentView content:
                    return new[] { content.Content };
                case ListView list:
                    // Only ViewCell items are listed; other cell types show nothing here.
                    return ((ITemplatedItemsView<Cell>)list).TemplatedItems.OfType<ViewCell>().Select(cell => cell.View);
                default:
                    return Enumerable.Empty<View>();
            }
        }

        private static IEnumerable<View> Views(Page page) =>
            page is ContentPage content ? Views(content.Content) : Enumerable.Empty<View>();

        private static IEnumerable<View> Views(View view)
        {
            if (view == null || !view.IsVisible)
                return Enumerable.Empty<View>();
            return new[] { view }.Concat(Children(view).SelectMany(Views));
        }
    }
}
