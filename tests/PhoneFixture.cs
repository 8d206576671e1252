/*
 * Starts one log server and one PhoneHead in a temp folder for the whole Phone collection, keeps
 * the latest alert a page raises, and gives each Start() its own database file. Tests read the
 * server's log file back to see what the app posted. Parallel runs are off for the assembly
 * because HTTP_PROXY and App.FilePath are process-wide.
 */
using Doaa.LogApi;
using Doaa.Phone;
using Microsoft.AspNetCore.Builder;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Doaa.Tests
{
    [CollectionDefinition("Phone")]
    public class PhoneCollection : ICollectionFixture<PhoneFixture>
    {
    }

    /// <summary>
    /// The phone stand-in with the log API stand-in on 127.0.0.1, reached through HTTP_PROXY as the
    /// start does; each Start() runs the app on a new, empty database.
    /// </summary>
    public class PhoneFixture : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("doaa-tests").FullName;
        private readonly WebApplication server;

        public PhoneFixture()
        {
            LogFile = Path.Combine(folder, "log.jsonl");
            // Port 0 lets the system pick a free port; server.Urls then gives the real address for
            // HTTP_PROXY.
            server = LogServer.Create(new[] { "--urls", "http://127.0.0.1:0", "--log", LogFile });
            server.StartAsync().Wait();
            Environment.SetEnvironmentVariable("HTTP_PROXY", server.Urls.First());
            PhoneHead.Init(folder, OSAppTheme.Light);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Alert = args);
        }

        public string LogFile { get; }

        public AlertArguments Alert { get; set; }

        public App Start()
        {
            App.FilePath = Path.Combine(folder, Guid.NewGuid() + ".db3");
            return new App();
        }

        /// <summary>
        /// A missing log file gives an empty list; each line must parse as one JSON object, or the
        /// cast throws.
        /// </summary>
        public List<JsonObject> Entries() =>
            File.Exists(LogFile) ? File.ReadAllLines(LogFile).Select(line => (JsonObject)JsonNode.Parse(line)).ToList() : new List<JsonObject>();

        public JsonObject WaitForEntry(string action)
        {
            // Polls about every 50 ms for up to 100 rounds, some 5 seconds, and returns the latest
            // entry with that Action. If none arrives, it fails the test naming the action.
            for (int i = 0; i < 100; i++)
            {
                var entry = Entries().LastOrDefault(e => (string)e["Action"] == action);
                if (entry != null)
                    return entry;
                Thread.Sleep(50);
            }
            throw new Xunit.Sdk.XunitException("No log entry " + action);
        }

        public void Dispose()
        {
            server.StopAsync().Wait();
            Directory.Delete(folder, true);
        }
    }

    public static class Touch
    {
        /// <summary>
        /// Fires only the first tap recognizer; a view without one throws.
        /// </summary>
        public static void Tap(View view) =>
            view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view);

        /// <summary>
        /// Fires every swipe recognizer for that direction; with none, the view is left as it was
        /// and nothing fails.
        /// </summary>
        public static void Swipe(View view, SwipeDirection direction)
        {
            foreach (var swipe in view.GestureRecognizers.OfType<SwipeGestureRecognizer>().Where(g => g.Direction == direction))
                swipe.SendSwiped(view, direction);
        }

        /// <summary>
        /// Walks logical children depth first, listing each match before the matches inside it, and
        /// keeps searching below matches.
        /// </summary>
        public static IEnumerable<T> Find<T>(Element element) where T : Element =>
            ((IElementController)element).LogicalChildren.SelectMany(child => (child is T found ? new[] { found } : new T[0]).Concat(Find<T>(child)));
    }
}
