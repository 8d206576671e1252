/*
 * Drives the pages as a user would: it sets search text, runs list tap commands, fires swipe and
 * tap recognizers and clicks menu buttons. It then checks what the pages show and what reached the
 * database, clipboard, share sheet and alerts. xUnit builds a new instance for each test, so the
 * constructor starts a fresh App on its own database file every time. The fixture, PhoneHead,
 * CrossShare and CrossMediaManager stay shared across tests, so handlers on their events come off
 * in finally blocks and PhoneHead.Closed is reset.
 */
using Doaa.Base;
using Doaa.Constants;
using Doaa.Models;
using Doaa.Phone;
using Doaa.ViewModel;
using Doaa.Views;
using MediaManager;
using Plugin.Clipboard;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Syncfusion.ListView.XForms;
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xunit;

namespace Doaa.Tests
{
    [Collection("Phone")]
    public class PageTests
    {
        private readonly PhoneFixture phone;
        private readonly App app;

        public PageTests(PhoneFixture phone)
        {
            this.phone = phone;
            app = phone.Start();
        }

        /// <summary>
        /// Numbers start at 1 in list order, so number no sits at index no - 1; Entry(3) reads
        /// index 2.
        /// </summary>
        private static Models.Doaa Entry(int no) => new DoaaList().GetDoaaList()[no - 1];

        /// <summary>
        /// Runs the list's TapCommand with the item at index, as the stub's tap does, but skips
        /// CanExecute and leaves SelectedItem unset.
        /// </summary>
        private static void TapItem(SfListView list, int index) =>
            list.TapCommand.Execute(new Syncfusion.ListView.XForms.ItemTappedEventArgs(list.DataSource.DisplayItems[index]));

        [Fact]
        public void FullListSearchKeepsMatchingTitlesAndATapOpensDetails()
        {
            var navigation = new NavigationPage(new AllDoaa());
            var page = (AllDoaa)navigation.CurrentPage;
            var list = page.FindByName<SfListView>("DoaaList");
            Assert.Equal(99, list.DataSource.DisplayItems.Count);

            // DisplayItems is read straight after setting Text, so the page's refiltering on a
            // text change is expected to finish at once.
            page.FindByName<SearchBar>("filterText").Text = "ربنا";
            var shown = list.DataSource.DisplayItems.Cast<Models.Doaa>().ToList();
            Assert.Equal(new DoaaList().GetDoaaList().Count(d => d.Title.Contains("ربنا")), shown.Count);
            // A count between 1 and 98 means the search both matches something and leaves
            // something out.
            Assert.InRange(shown.Count, 1, 98);
            // The stub rebuilds its child views on each refresh, so exactly one child bound to the
            // first match shows that the views followed the filter.
            Assert.Single(((StackLayout)list.Content).Children, v => v.BindingContext == shown[0]);

            page.FindByName<SearchBar>("filterText").Text = "LATIN";
            // A text that no title contains empties the list; clearing the text brings back all
            // 99, so index 2 is entry 3 again.
            Assert.Empty(list.DataSource.DisplayItems);
            page.FindByName<SearchBar>("filterText").Text = "";
            TapItem(list, 2);
            Assert.Equal(Entry(3).Description, navigation.CurrentPage.FindByName<Label>("lbldo3aa").Text);
        }

        [Fact]
        public void DetailsSwipeWithinTheBoundsAndToggleTheFavourite()
        {
            var last = new Do3aDetails(99);
            var swiped = (View)((ScrollView)last.Content).Content;
            // Entry 99 is last: Left and Up leave it on 99, and Right steps back to 98.
            Touch.Swipe(swiped, SwipeDirection.Left);
            Touch.Swipe(swiped, SwipeDirection.Up);
            Assert.Equal(Entry(99).Description, last.FindByName<Label>("lbldo3aa").Text);
            Touch.Swipe(swiped, SwipeDirection.Right);
            Assert.Equal(Entry(98).Description, last.FindByName<Label>("lbldo3aa").Text);

            var first = new Do3aDetails(1);
            swiped = (View)((ScrollView)first.Content).Content;
            // From entry 1, Down and Right leave it on 1, and Up moves to 2, updating both the
            // text label and the explanation label.
            Touch.Swipe(swiped, SwipeDirection.Down);
            Touch.Swipe(swiped, SwipeDirection.Right);
            Assert.Equal(Entry(1).Description, first.FindByName<Label>("lbldo3aa").Text);
            Touch.Swipe(swiped, SwipeDirection.Up);
            Assert.Equal(Entry(2).Description, first.FindByName<Label>("lbldo3aa").Text);
            Assert.Equal(Entry(2).Explanation, first.FindByName<Label>("lblma3ane").Text);

            // Only one of favimg and favimg2 shows at a time; tapping favimg stores entry 2, the
            // one now displayed, as a favourite and swaps the two images.
            Touch.Tap(first.FindByName<Image>("favimg"));
            Assert.True(new DoaaBLL().GetDoaaDetails(2).Isfav);
            Assert.False(first.FindByName<Image>("favimg").IsVisible);
            Assert.True(first.FindByName<Image>("favimg2").IsVisible);
            // A new page for entry 2 reads the stored flag, so it opens with favimg2 showing.
            Assert.True(new Do3aDetails(2).FindByName<Image>("favimg2").IsVisible);
            Touch.Tap(first.FindByName<Image>("favimg2"));
            Assert.False(new DoaaBLL().GetDoaaDetails(2).Isfav);
            Assert.True(first.FindByName<Image>("favimg").IsVisible);
        }

        [Fact]
        public void DetailsCopyAndShareTheText()
        {
            var page = new Do3aDetails(5);
            string toast = null;
            Action<string> onToast = message => toast = message;
            ShareMessage shared = null;
            EventHandler<ShareMessage> onShare = (s, message) => shared = message;
            // Both hooks are static and shared, so the handlers come off in finally even if a tap
            // throws.
            PhoneHead.Toast += onToast;
            CrossShare.Current.Shared += onShare;
            try
            {
                Touch.Tap(page.FindByName<Image>("copyimg"));
                Touch.Tap(page.FindByName<Image>("shareimg"));
            }
            finally
            {
                PhoneHead.Toast -= onToast;
                CrossShare.Current.Shared -= onShare;
            }
            // The clipboard and the share text both hold entry 5's description; the share title is
            // the same one the menu's share uses.
            Assert.Equal(Entry(5).Description, CrossClipboard.Current.GetText());
            Assert.Equal("تم النسخ بنجاح", toast);
            Assert.Equal(Entry(5).Description, shared.Text);
            Assert.Equal("من دعاء النبي", shared.Title);
        }

        [Fact]
        public void FavouritesListSearchAndRestore()
        {
            var bll = new DoaaBLL();
            // Favourites are stored before the page is built, because the list is checked right
            // after construction with no refresh.
            bll.SetFav(1);
            bll.SetFav(30);
            var navigation = new NavigationPage(new FavDoaa());
            var page = (FavDoaa)navigation.CurrentPage;
            var list = page.FindByName<SfListView>("DoaaList");
            // The list keeps number order, 1 then 30; IsBusy false shows loading has finished.
            Assert.Equal(new[] { 1, 30 }, list.DataSource.DisplayItems.Cast<Models.Doaa>().Select(d => d.NO));
            Assert.False(page.IsBusy);

            // Called directly rather than through a SearchBar; only entry 1's title holds this
            // text, and the empty text restores both entries.
            page.OnSearchBarTextChanged("ربنا");
            Assert.Equal(new[] { 1 }, list.DataSource.DisplayItems.Cast<Models.Doaa>().Select(d => d.NO));
            page.OnSearchBarTextChanged("");
            Assert.Equal(2, list.DataSource.DisplayItems.Count);
            Assert.False(page.IsBusy);

            TapItem(list, 1);
            Assert.Equal(Entry(30).Description, navigation.CurrentPage.FindByName<Label>("lbldo3aa").Text);
        }

        [Fact]
        public void RecordedListOpensThePlayer()
        {
            var files = new DoaaBLL().loadAudioFiles();
            PlayAudio player;
            PlayerViewModel model;
            Stopwatch started;
            // Each block holds the PhoneHead.MainThread lock, so nothing else that takes that lock
            // runs while its assertions read the player. The sleeps stay outside the locks so
            // playback can move on.
            lock (PhoneHead.MainThread)
            {
                var navigation = new NavigationPage(new AudioListPage());
                phone.WaitForEntry("Open Audio List");
                var list = navigation.CurrentPage.FindByName<SfListView>("lstvedios");
                Assert.Equal(5, list.DataSource.DisplayItems.Count);

                TapItem(list, 0);
                // Timed from the tap, so the later check can bound when the first file, about 5
                // seconds long, gives way to the next.
                started = Stopwatch.StartNew();
                player = Assert.IsType<PlayAudio>(navigation.CurrentPage);
                model = Assert.IsType<PlayerViewModel>(player.BindingContext);
                Assert.Equal(files[0].Title, player.FindByName<Label>("lbltitle").Text);
                Assert.Equal(files[0].Author, player.FindByName<Label>("lblauthor").Text);
                Assert.Equal("pause.png", model.PlayIcon);
                Assert.InRange(model.Duration.TotalSeconds, 4.5, 5.5);
                Assert.Equal(model.Duration.TotalSeconds, model.Maximum);
            }
            Thread.Sleep(1300);
            lock (PhoneHead.MainThread)
            {
                Assert.True(model.Position > TimeSpan.Zero);

                // PlayCommand toggles: the first run pauses and stops the media manager, and the
                // second resumes.
                model.PlayCommand.Execute(null);
                Assert.Equal("play.png", model.PlayIcon);
                Assert.False(CrossMediaManager.Current.IsPlaying());
                model.PlayCommand.Execute(null);
                Assert.Equal("pause.png", model.PlayIcon);
            }

            // Polls every 100 ms, at most 80 times or about 8 seconds, until the player leaves the
            // first file by itself.
            for (int i = 0; i < 80 && model.SelectedMusic.FileName == files[0].FileName; i++)
                Thread.Sleep(100);
            lock (PhoneHead.MainThread)
            {
                // A file of about 5 seconds plus a brief pause puts the switch between 4.5 and 7
                // seconds after the tap, with playback going on into files[1].
                Assert.InRange(started.Elapsed.TotalSeconds, 4.5, 7);
                Assert.Equal(files[1].FileName, model.SelectedMusic.FileName);
                Assert.True(CrossMediaManager.Current.IsPlaying());
                Assert.Equal("pause.png", model.PlayIcon);

                // From files[1], the first P goes back to files[0] and the second stays there, so
                // P stops at the first file.
                model.ChangeCommand.Execute("P");
                model.ChangeCommand.Execute("P");
                Assert.Equal(files[0].Title, model.SelectedMusic.Title);
                model.ChangeCommand.Execute("N");
                Assert.Equal(files[1].FileName, model.SelectedMusic.FileName);
                Assert.Equal(files[1].Title, player.FindByName<Label>("lbltitle").Text);
                // From files[1], three N reach files[4] and the other two leave it there, so N
                // stops at the last file, which runs about 9 seconds.
                for (int i = 0; i < 5; i++)
                    model.ChangeCommand.Execute("N");
                Assert.Equal(files[4].FileName, model.SelectedMusic.FileName);
                Assert.InRange(model.Duration.TotalSeconds, 8.5, 9.5);
                model.PlayCommand.Execute(null);
            }
        }

        [Fact]
        public void ReferencesTimesAndEtiquetteShowTheirLists()
        {
            var references = new Views.Settings();
            Assert.Equal("المصادر", references.Title);
            Assert.Equal(new DoaaBLL().loadReference().Select(r => r.Title),
                references.FindByName<SfListView>("lstvedios").DataSource.DisplayItems.Cast<AudioDoaa>().Select(r => r.Title));

            var times = new TimeList().GetTimeList();
            // fadl and adab use Xamarin's own ListView, so their items are read from ItemsSource;
            // each list is numbered from 1 up to its count with no gap.
            var timesPage = new fadl();
            Assert.Equal(times.Select(t => t.Title), ((IEnumerable)timesPage.FindByName<ListView>("DoaaList").ItemsSource).Cast<Models.Doaa>().Select(t => t.Title));
            Assert.False(timesPage.IsBusy);
            Assert.Equal(Enumerable.Range(1, times.Count), times.Select(t => t.NO));

            var etiquette = new AdabList().GetAdabList();
            var etiquettePage = new adab();
            Assert.Equal(etiquette.Select(t => t.Title), ((IEnumerable)etiquettePage.FindByName<ListView>("DoaaList").ItemsSource).Cast<Models.Doaa>().Select(t => t.Title));
            Assert.False(etiquettePage.IsBusy);
            Assert.Equal(Enumerable.Range(1, etiquette.Count), etiquette.Select(t => t.NO));
        }

        [Theory]
        [InlineData("دعاء النبي ﷺ", typeof(AllDoaa))]
        [InlineData("الأدعية المفضلة", typeof(FavDoaa))]
        [InlineData("أدعية صوتية", typeof(AudioListPage))]
        [InlineData("المصادر", typeof(Views.Settings))]
        [InlineData("أوقات وأماكن يستجاب فيها الدعاء", typeof(fadl))]
        [InlineData("آداب الدعاء", typeof(adab))]
        public void MenuEntryReplacesTheDetail(string label, Type pageType)
        {
            var menu = (MasterDet)app.MainPage;
            var detail = menu.Detail;
            menu.IsPresented = true;

            Touch.Find<Button>(menu.Master).Single(b => b.Text == label).SendClicked();

            // The click sets a new NavigationPage as Detail, with the chosen page as its root,
            // instead of pushing onto the old one.
            var navigation = Assert.IsType<NavigationPage>(menu.Detail);
            Assert.NotSame(detail, navigation);
            Assert.IsType(pageType, navigation.CurrentPage);
            Assert.Equal(label, navigation.CurrentPage.Title.Trim());
            Assert.Equal((Color)app.Resources["HeaderColor"], navigation.BarBackgroundColor);
            Assert.Equal((Color)app.Resources["HeadertextColor"], navigation.BarTextColor);
            Assert.False(menu.IsPresented);
        }

        [Fact]
        public void MenuSharesTheApp()
        {
            ShareMessage shared = null;
            EventHandler<ShareMessage> onShare = (s, message) => shared = message;
            CrossShare.Current.Shared += onShare;
            try
            {
                Touch.Find<Button>(((MasterDet)app.MainPage).Master).Single(b => b.Text == "مشاركة التطبيق").SendClicked();
            }
            finally
            {
                CrossShare.Current.Shared -= onShare;
            }
            Assert.Equal("من دعاء النبي", shared.Title);
        }

        [Fact]
        public void MenuExitClosesOnlyOnYes()
        {
            var menu = (MasterDet)app.MainPage;
            // Xamarin.Forms holds a page's alert back until IsPlatformEnabled is set. With it set,
            // DisplayAlert sends the alert through MessagingCenter at once, and the fixture stores
            // it.
            menu.IsPlatformEnabled = true;
            var exit = Touch.Find<Button>(menu.Master).Single(b => b.Text == "خروج");
            PhoneHead.Closed = false;

            // Alert is cleared first, so the check reads this click's alert and not one left by an
            // earlier test.
            phone.Alert = null;
            exit.SendClicked();
            Assert.Equal("هل تود الخروج من التطبيق؟", phone.Alert.Message);
            // Answering no completes the alert with false, and the app stays open; a second click
            // raises a new alert, and yes closes the app.
            phone.Alert.SetResult(false);
            Assert.False(PhoneHead.Closed);

            exit.SendClicked();
            phone.Alert.SetResult(true);
            Assert.True(PhoneHead.Closed);
            PhoneHead.Closed = false;
        }

        [Theory]
        [InlineData(typeof(AllDoaa))]
        [InlineData(typeof(FavDoaa))]
        [InlineData(typeof(fadl))]
        [InlineData(typeof(adab))]
        public void BackOnARootPageAsksBeforeClosing(Type pageType)
        {
            var page = (Page)Activator.CreateInstance(pageType);
            page.IsPlatformEnabled = true;
            PhoneHead.Closed = false;

            phone.Alert = null;
            // True means the page handled back itself instead of closing. It asks first, with a
            // text that lacks the question mark of the menu's exit text.
            Assert.True(page.SendBackButtonPressed());
            Assert.Equal("هل تود الخروج من التطبيق", phone.Alert.Message);
            Assert.Equal("نعم", phone.Alert.Accept);
            phone.Alert.SetResult(false);
            Assert.False(PhoneHead.Closed);

            page.SendBackButtonPressed();
            phone.Alert.SetResult(true);
            Assert.True(PhoneHead.Closed);
            PhoneHead.Closed = false;
        }

        [Fact]
        public void ScreensNoMenuOpensStillOpen()
        {
            Assert.NotNull(new MainPage().Content);
            Assert.Contains(Touch.Find<Label>(new MenuPage()), l => l.Text == "أدعية صوتية");

            var test = new tst();
            test.FindByName<Button>("btn").SendClicked();
            Assert.Equal("99", test.FindByName<Label>("lbl").Text);
            test.FindByName<Button>("btn2").SendClicked();
            Assert.Equal(string.Concat(new DoaaBLL().getData().Select(d => d.ID)), test.FindByName<Label>("lblres").Text);
        }
    }
}
