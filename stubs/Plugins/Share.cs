// Stand-in for Plugin.Share (not served here): the phone's share sheet. A message is handed to
// whoever listens to Shared, as the start does to show it.
using Plugin.Share.Abstractions;
using System;
using System.Threading.Tasks;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }

        public string Text { get; set; }
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static ShareImplementation Current { get; } = new ShareImplementation();
    }

    public class ShareImplementation
    {
        public event EventHandler<ShareMessage> Shared;

        public Task<bool> Share(ShareMessage message)
        {
            Shared?.Invoke(this, message);
            return Task.FromResult(true);
        }
    }
}
