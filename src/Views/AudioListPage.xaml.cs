/*
 * Loads a list of audio items through DoaaBLL, shows them in a list view, logs that the page was
 * opened and opens a player page for a tapped item. The constructor binds the page to itself,
 * loads the data and then writes the log entry. A tap runs ImageTapCommand, which builds a
 * PlayerViewModel from the tapped item and the loaded collection and pushes a PlayAudio page. Any
 * exception while building or pushing the player page is written to the log instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

using Doaa.ViewModel;
using Doaa.Models;

using System.Resources;
using System.IO;
using Doaa.Base;
using Plugin.Share;
using System.Runtime.CompilerServices;
using Doaa.Base.Annotations;
using Doaa.Extensions;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Doaa.Helpers;
using Path = System.IO.Path;

namespace Doaa.Views
{
    public partial class AudioListPage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Filled by LoadData in the constructor; OnImageTapped later passes this collection to the
        /// player.
        /// </summary>
        ObservableCollection<AudioDoaa> audioFiles;
        bool _isBusy;

        Command imageTapCommand;
        public AudioListPage()
        {
            InitializeComponent();
            // Binding to the page itself lets the XAML reach ImageTapCommand and IsBusy.
            BindingContext = this;
            LoadData();

            LogData();
        }

        private void LogData()
        {
            var bll = new DoaaBLL();
            bll.InsertLogData("Open Audio List");
        }

        private void LoadData()
        {
            var bll = new DoaaBLL();

            audioFiles = bll.loadAudioFiles();

            lstvedios.ItemsSource = audioFiles.ToObservableCollection();
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Created on first read and reused on every later read.
        /// </summary>
        public Command ImageTapCommand => imageTapCommand ?? (imageTapCommand = new Command(OnImageTapped));


        private async void OnImageTapped(object obj)
        {
            // The casts expect a Syncfusion ItemTappedEventArgs whose ItemData is an AudioDoaa;
            // this line runs before the try block, so a failed cast is not logged.
            var audioDoaa = (AudioDoaa)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;

            try
            {
                // The player receives audioFiles itself, not the list view's ItemsSource.
                PlayerViewModel viewModel = new PlayerViewModel(audioDoaa,audioFiles);

                var audioPlay = new PlayAudio
                {
                    BindingContext = viewModel
                };

                Navigation.PushAsync(audioPlay);
                lstvedios.SelectedItem = null;
            }
            catch (Exception ex)
            {
                var bll = new DoaaBLL();
                // Only the exception message is recorded.
                await bll.InsertLogData(ex.Message);
            }
        }
    }
}
