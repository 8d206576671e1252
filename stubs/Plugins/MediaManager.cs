// Stand-in for Plugin.MediaManager (not served here; the phone's audio is not here): plays a
// recording bundled in an assembly without sound. Its duration comes from the file's MP3 frame
// header and length, the position moves with the clock while playing, and MediaItemFinished is
// raised when it ends.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace MediaManager
{
    public static class CrossMediaManager
    {
        public static MediaManagerImplementation Current { get; } = new MediaManagerImplementation();
    }

    public class MediaManagerImplementation
    {
        private static readonly int[] Mpeg1Bitrates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
        private static readonly int[] Mpeg2Bitrates = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };

        private readonly object gate = new object();
        private readonly Stopwatch clock = new Stopwatch();
        private TimeSpan startPosition;
        private Timer endTimer;

        public event EventHandler MediaItemFinished;

        public TimeSpan Duration { get; private set; }

        public TimeSpan Position
        {
            get
            {
                lock (gate)
                {
                    var position = startPosition + clock.Elapsed;
                    return position < Duration ? position : Duration;
                }
            }
        }

        public bool IsPlaying() => clock.IsRunning;

        /// <summary>
        /// Plays the manifest resource whose name ends with "." + resourceName.
        /// </summary>
        public Task PlayFromAssembly(string resourceName, Assembly assembly)
        {
            var name = assembly.GetManifestResourceNames().First(n => n.EndsWith("." + resourceName));
            using (var stream = assembly.GetManifestResourceStream(name))
            {
                var bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                lock (gate)
                {
                    Duration = ReadDuration(bytes);
                    startPosition = TimeSpan.Zero;
                    clock.Reset();
                }
            }
            return Play();
        }

        public Task Play()
        {
            lock (gate)
            {
                if (Position >= Duration)
                {
                    startPosition = TimeSpan.Zero;
                    clock.Reset();
                }
                clock.Start();
                endTimer?.Dispose();
                endTimer = new Timer(_ => End(), null, Duration - Position, Timeout.InfiniteTimeSpan);
            }
            return Task.CompletedTask;
        }

        public Task Pause()
        {
            lock (gate)
            {
                endTimer?.Dispose();
                clock.Stop();
            }
            return Task.CompletedTask;
        }

        private void End()
        {
            lock (gate)
            {
                if (!clock.IsRunning)
                    return;
                if (startPosition + clock.Elapsed < Duration)
                {
                    // The timer counts whole milliseconds on a coarser clock and may fire early.
                    endTimer.Change(Duration - startPosition - clock.Elapsed, Timeout.InfiniteTimeSpan);
                    return;
                }
                clock.Stop();
            }
            MediaItemFinished?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Duration of a constant-bitrate MPEG audio layer III file: the bytes after the ID3v2 tag
        /// over the bitrate of the first frame header.
        /// </summary>
        public static TimeSpan ReadDuration(byte[] bytes)
        {
            int offset = 0;
            if (bytes.Length > 10 && bytes[0] == 'I' && bytes[1] == 'D' && bytes[2] == '3')
                offset = 10 + (bytes[6] << 21 | bytes[7] << 14 | bytes[8] << 7 | bytes[9]);
            while (offset + 3 < bytes.Length && !(bytes[offset] == 0xFF && (bytes[offset + 1] & 0xE0) == 0xE0))
                offset++;
            if (offset + 3 >= bytes.Length)
                throw new InvalidDataException("No MP3 frame header found.");

            bool mpeg1 = (bytes[offset + 1] & 0x18) == 0x18;
            int bitrate = (mpeg1 ? Mpeg1Bitrates : Mpeg2Bitrates)[bytes[offset + 2] >> 4] * 1000;
            if (bitrate == 0)
                throw new InvalidDataException("Free or bad MP3 bitrate.");
            return TimeSpan.FromSeconds((bytes.Length - offset) * 8.0 / bitrate);
        }
    }
}
