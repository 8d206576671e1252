/*
 * Plays one recording from a list through the media manager and keeps Position, Duration, Maximum
 * and PlayIcon in step with it for binding. A static field marks the instance that called Play
 * last. Each instance's one-second timer and finished handler act only while that field points at
 * that instance, so an older player stops reacting once a newer one plays. When a recording ends,
 * the next one in the list starts.
 */
using Doaa.Models;
using MediaManager;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace Doaa.ViewModel
{
    /// <summary>
    /// Plays the chosen recording of the list and the next one when it ends; PlayAudio binds to it.
    /// </summary>
    public class PlayerViewModel : BaseViewModel
    {
        private static PlayerViewModel playing;
        private readonly ObservableCollection<AudioDoaa> list;
        private AudioDoaa selectedMusic;
        private TimeSpan position;
        private TimeSpan duration;
        private double maximum = 1;
        private string playIcon;

        public PlayerViewModel(AudioDoaa selected, ObservableCollection<AudioDoaa> list)
        {
            this.list = list;
            PlayCommand = new Command(PlayPause);
            ChangeCommand = new Command<string>(Change);

            // This runs on the main thread because Change sets bound properties. "N" moves to the
            // next recording, or only refreshes the position past the end of the list.
            CrossMediaManager.Current.MediaItemFinished += (s, e) =>
                Device.BeginInvokeOnMainThread(() => { if (playing == this) Change("N"); });
            // Returning false stops the timer, which happens on the first tick after another
            // instance has called Play.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                UpdatePosition();
                return playing == this;
            });

            // Play sets playing to this, which the timer's first tick a second later needs in
            // order to keep running.
            Play(selected);
        }

        public AudioDoaa SelectedMusic
        {
            get => selectedMusic;
            set { selectedMusic = value; OnPropertyChanged(); }
        }

        public TimeSpan Position
        {
            get => position;
            set { position = value; OnPropertyChanged(); }
        }

        public TimeSpan Duration
        {
            get => duration;
            set { duration = value; OnPropertyChanged(); }
        }

        public double Maximum
        {
            get => maximum;
            set { maximum = value; OnPropertyChanged(); }
        }

        public string PlayIcon
        {
            get => playIcon;
            set { playIcon = value; OnPropertyChanged(); }
        }

        public ICommand PlayCommand { get; }

        public ICommand ChangeCommand { get; }

        private void Play(AudioDoaa music)
        {
            playing = this;
            SelectedMusic = music;
            // FileName names a resource embedded in this view model's assembly, not a path on
            // disk.
            CrossMediaManager.Current.PlayFromAssembly(music.FileName, typeof(PlayerViewModel).Assembly);
            PlayIcon = "pause.png";
            // Fills Duration and Maximum at once instead of waiting up to a second for the timer.
            UpdatePosition();
        }

        private void PlayPause()
        {
            // The icon shows what a tap will do next: pause while playing, play while paused.
            if (CrossMediaManager.Current.IsPlaying())
            {
                CrossMediaManager.Current.Pause();
                PlayIcon = "play.png";
            }
            else
            {
                CrossMediaManager.Current.Play();
                PlayIcon = "pause.png";
            }
        }

        /// <summary>
        /// "P" plays the previous recording and "N" the next, staying within the list.
        /// </summary>
        private void Change(string direction)
        {
            // Any direction other than "P" moves forward. For example, with three items and the
            // third selected, "N" gives index 3, which is out of range, so only the position
            // refreshes. If the selection is not in the list, IndexOf gives -1, so "N" plays the
            // first item and "P" plays nothing.
            int index = list.IndexOf(SelectedMusic) + (direction == "P" ? -1 : 1);
            if (index >= 0 && index < list.Count)
                Play(list[index]);
            else
                UpdatePosition();
        }

        private void UpdatePosition()
        {
            Duration = CrossMediaManager.Current.Duration;
            // A zero duration, while none is known yet, leaves Maximum at its last positive value,
            // which starts at 1.
            if (Duration.TotalSeconds > 0)
                Maximum = Duration.TotalSeconds;
            Position = CrossMediaManager.Current.Position;
            // This also catches a pause or an end that did not go through PlayPause, so the icon
            // goes back to play.
            if (!CrossMediaManager.Current.IsPlaying())
                PlayIcon = "play.png";
        }
    }
}
