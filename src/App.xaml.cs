/*
 * Starts the app: it stores a device ID under "DeviceID" in the application properties, makes sure
 * the local table exists and shows MasterDet as the root page. The parameterless constructor also
 * wires Firebase push events and subscribes to the "Visitor" topic. The file-path constructor
 * skips both. Received and opened notifications are logged through DoaaBLL, and opening one
 * replaces the root page.
 */
using Doaa.Base;
using Doaa.Views;
using System;
using Plugin.FirebasePushNotification;
using Plugin.FirebasePushNotification.Abstractions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Doaa.Themes;
using Syncfusion.Licensing;

namespace Doaa
{

    public partial class App : Application
    {
        /// <summary>
        /// Set only by the file-path constructor, so it stays null when the parameterless one is
        /// used.
        /// </summary>
        public static string FilePath;

        /// <summary>
        /// Starts as Light until other code assigns it.
        /// </summary>
        public static Theme AppTheme { get; set; } = Theme.Light;
        public App()
        {
            // Set before InitializeComponent so the flag is in place when the XAML loads.
            Device.SetFlags(new[] { "AppTheme_Experimental" });

            InitializeComponent();
            SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY");
            DoaaBLL doaaBLL = new DoaaBLL();
            // Other code can read the ID back through this key.
            Application.Current.Properties["DeviceID"] = doaaBLL.GetDeviceID();
            StartFirebase();
            doaaBLL.CreateTable();

            MainPage = new MasterDet();
            NotificationSubscrip();
        }
        public App(string filePath)
        {
            InitializeComponent();
            FilePath = filePath;
            DoaaBLL doaaBLL = new DoaaBLL();
            Application.Current.Properties["DeviceID"] = doaaBLL.GetDeviceID();

            doaaBLL.CreateTable();
            MainPage = new MasterDet();
        }


        private async Task StartFirebase()
        {
            CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
             {
                 System.Diagnostics.Debug.WriteLine($"TOKEN : {p.Token}");
             };

            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                // Expects the payload to carry a MessageID entry.
                Log(" Recieved " + p.Data["MessageID"].ToString());
            };
            CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
            {
                // Discards MasterDet and roots the app in a navigation stack over AllDoaa.
                MainPage = new NavigationPage(new AllDoaa());
                Log(" Opened " + p.Data["MessageID"].ToString());
            };

            CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
            {
                System.Diagnostics.Debug.WriteLine("Deleted");
            };
            CrossFirebasePushNotification.Current.OnNotificationError += (s, p) =>
            {
                System.Diagnostics.Debug.WriteLine($"Error");
            };

        }

        /// <summary>
        /// Uses a fresh DoaaBLL per entry and prefixes the text with "Notification".
        /// </summary>
        async Task Log(string s)
        {


            DoaaBLL doaaBLL = new DoaaBLL();

            await doaaBLL.InsertLogData("Notification" + s);
        }

        protected override void OnStart()
        {
         
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {


        }
        void NotificationSubscrip()
        {
            // Topic-based subscription, so messages sent to "Visitor" reach this device.
            CrossFirebasePushNotification.Current.Subscribe(new[] { "Visitor" });
        }

        public enum Theme
        {
            Light = 0,
            Dark = 1
        }
    }
}
