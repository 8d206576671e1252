// Stand-in for Xam.Plugins.Clipboard (not served here): the phone's clipboard, kept in memory
// for the start to show.
namespace Plugin.Clipboard
{
    public static class CrossClipboard
    {
        public static ClipboardImplementation Current { get; } = new ClipboardImplementation();
    }

    public class ClipboardImplementation
    {
        private string text;

        public void SetText(string text) => this.text = text;

        public string GetText() => text;
    }
}
