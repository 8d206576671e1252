/*
 * Checks what starting the App does: seeding the table, keeping the device ID, choosing the first
 * page, subscribing to push topics and posting log entries. Log checks go through WaitForEntry
 * because posts land after the calls return. Absence is checked by waiting briefly and comparing
 * entry counts. Shared statics such as CrossConnectivity and the platform theme are swapped inside
 * try blocks and restored in finally.
 */
using Doaa.Base;
using Doaa.Phone;
using Doaa.Views;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Plugin.DeviceInfo;
using Plugin.FirebasePushNotification;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

namespace Doaa.Tests
{
    [Collection("Phone")]
    public class StartTests
    {
        private readonly PhoneFixture phone;

        public StartTests(PhoneFixture phone)
        {
            this.phone = phone;
        }

        [Fact]
        public void StartSeedsTheTableKeepsTheDeviceIdAndShowsTheFullList()
        {
            var app = phone.Start();

            // The device ID is stored in the app properties as a GUID string and is the one sent
            // with the install entry.
            string deviceId = (string)app.Properties["DeviceID"];
            Assert.True(Guid.TryParse(deviceId, out _));
            Assert.Equal(99, new DoaaBLL().getData().Count);
            var menu = Assert.IsType<MasterDet>(app.MainPage);
            Assert.IsType<AllDoaa>(((NavigationPage)menu.Detail).CurrentPage);
            Assert.False(menu.IsPresented);
            Assert.Contains("Visitor", CrossFirebasePushNotification.Current.SubscribedTopics);
            Assert.Equal(deviceId, (string)phone.WaitForEntry("Install version 2.0")["DeviceID"]);

            // A second App on the same database file keeps the ID, adds no rows and posts no
            // second install entry; the 300 ms wait gives a late post time to show.
            int installs = phone.Entries().Count(e => (string)e["Action"] == "Install version 2.0");
            var again = new App();
            Assert.Equal(deviceId, again.Properties["DeviceID"]);
            Assert.Equal(99, new DoaaBLL().getData().Count);
            Thread.Sleep(300);
            Assert.Equal(installs, phone.Entries().Count(e => (string)e["Action"] == "Install version 2.0"));
        }

        [Fact]
        public void SecondStartTakesTheFilePathAndSeedsTheSameWay()
        {
            // Start sets a new FilePath first; the App(path) constructor must then replace it with
            // path and create and seed that file.
            phone.Start();
            string path = App.FilePath + ".second.db3";
            var app = new App(path);

            Assert.Equal(path, App.FilePath);
            Assert.True(File.Exists(path));
            Assert.Equal(99, new DoaaBLL().getData().Count);
            Assert.IsType<MasterDet>(app.MainPage);
        }

        [Fact]
        public void ReceivedAndOpenedNotificationsAreLoggedAndOpenTheFullList()
        {
            var app = phone.Start();

            CrossFirebasePushNotification.Current.Receive(new Dictionary<string, object> { ["MessageID"] = "7" });
            phone.WaitForEntry("Notification Recieved 7");

            // Opening a notification replaces the menu with a NavigationPage on the full list, and
            // the opened entry carries the device ID.
            CrossFirebasePushNotification.Current.Open(new Dictionary<string, object> { ["MessageID"] = "8" });
            Assert.IsType<AllDoaa>(Assert.IsType<NavigationPage>(app.MainPage).CurrentPage);
            Assert.Equal(app.Properties["DeviceID"], (string)phone.WaitForEntry("Notification Opened 8")["DeviceID"]);
        }

        [Fact]
        public async Task InsertLogDataPostsTheDeviceAndReturnsTheAnswer()
        {
            var app = phone.Start();

            var answer = await new DoaaBLL().InsertLogData("Open Audio List");

            // The answer holds the device ID and a model text that includes the OS version, and
            // that same model text is what the log stored.
            Assert.Equal(app.Properties["DeviceID"], answer.DeviceID);
            Assert.Contains(CrossDeviceInfo.Current.Version, answer.DeviceModel);
            Assert.Equal(answer.DeviceModel, (string)phone.WaitForEntry("Open Audio List")["DeviceModel"]);
        }

        [Fact]
        public void InsLogPostsTheDeviceModelThroughAccountBll()
        {
            phone.Start();

            new DoaaBLL().InsLog();

            var info = CrossDeviceInfo.Current;
            phone.WaitForEntry($"{info.Platform}_{info.Manufacturer}_{info.Model}_{info.Version}_Phone");
        }

        [Fact]
        public async Task OfflineNothingIsPostedAndInsertLogDataReturnsNull()
        {
            phone.Start();
            // Waiting for the start's own install entry first keeps it from landing after the
            // count and changing it.
            phone.WaitForEntry("Install version 2.0");
            int count = phone.Entries().Count;
            var online = CrossConnectivity.Current;
            CrossConnectivity.Current = new Offline();
            try
            {
                Assert.Null(await new DoaaBLL().InsertLogData("offline"));
                new DoaaBLL().InsLog();
                Thread.Sleep(300);
                Assert.Equal(count, phone.Entries().Count);
            }
            finally
            {
                CrossConnectivity.Current = online;
            }
        }

        [Fact]
        public async Task PagesFollowTheThemeThatHasAppeared()
        {
            var app = phone.Start();
            var pages = new Page[] { new AllDoaa(), new Do3aDetails(1), new FavDoaa() };
            try
            {
                foreach (var page in pages)
                {
                    // In the light theme, each page has an image background whose stream opens,
                    // over a transparent colour.
                    var image = Assert.IsType<StreamImageSource>(page.BackgroundImageSource);
                    Assert.NotNull(await image.Stream(CancellationToken.None));
                    Assert.Equal(Color.Transparent, page.BackgroundColor);
                    page.SendAppearing();
                }

                // The pages stay reachable through the array, so a collection here drops only what
                // nothing else holds, and the pages must still follow the change after it.
                GC.Collect();
                PhoneHead.Platform.RequestedTheme = OSAppTheme.Dark;
                app.TriggerThemeChanged(new AppThemeChangedEventArgs(OSAppTheme.Dark));
                Assert.All(pages, page => Assert.Null(page.BackgroundImageSource));
                Assert.All(pages, page => Assert.Equal(Color.Black, page.BackgroundColor));
                Assert.Equal(Color.Black, new Do3aDetails(2).BackgroundColor);
            }
            finally
            {
                // PhoneHead.Platform is shared by all tests, so the light theme is restored even
                // when an assertion fails.
                PhoneHead.Platform.RequestedTheme = OSAppTheme.Light;
                app.TriggerThemeChanged(new AppThemeChangedEventArgs(OSAppTheme.Light));
            }
            Assert.All(pages, page => Assert.NotNull(page.BackgroundImageSource));
        }

        /// <summary>
        /// Reports no connection; handlers given to ConnectivityChanged are dropped, so the event
        /// never fires.
        /// </summary>
        private class Offline : IConnectivity
        {
            public bool IsConnected => false;

            public event ConnectivityChangedEventHandler ConnectivityChanged { add { } remove { } }
        }
    }
}
