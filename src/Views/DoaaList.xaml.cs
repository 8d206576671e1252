/*
 * Loads Models.Doaa items from DoaaBLL.getData into a Syncfusion list view, filters them by title
 * as the search bar text changes, and opens Do3aDetails when an item is selected or tapped. The
 * page is its own BindingContext, and IsBusy raises PropertyChanged so bindings see loading state.
 * The background follows the system theme: black with no image for Dark, a resource image over
 * transparent for Light. The constructor sets it once, and OnAppearing sets up a handler for later
 * theme changes. Pressing back asks for confirmation before closing the app through ICloseApp.
 */
using Doaa.Base;
using Doaa.Base.Annotations;
using Doaa.Contracts.Services.General;
using Doaa.Extensions;
using Doaa.Models;
using Syncfusion.ListView.XForms;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllDoaa : ContentPage, INotifyPropertyChanged
    {
        bool _isBusy;
        public AllDoaa()
        {
            InitializeComponent();
            LoadData();
            // Only Dark and Light change the background; any other theme value leaves it as the
            // XAML set it.
            var currentTheme = Application.Current.RequestedTheme;
            if (currentTheme == OSAppTheme.Dark)
            {
                BackgroundImageSource = null;
                BackgroundColor = Color.Black;
            }
            else if (currentTheme == OSAppTheme.Light)
            {
                BackgroundImageSource = ImageSource.FromResource("Doaa.Images.B14.png");
                BackgroundColor = Color.Transparent;
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; OnPropertyChanged(); }
        }
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        private void LoadData()
        {
            // Binding the page to itself makes its IsBusy and CourseTapCommand properties the
            // binding sources.
            BindingContext = this;
            LoadData(true);
        }
        async void LoadData(bool ShowLoading)
        {
            // When ShowLoading is false, a successful load leaves IsBusy as it was. A failed load
            // always clears it and shows the error.
            if (ShowLoading)
            {
                IsBusy = true;
            }
            DoaaBLL doaaBLL = new DoaaBLL();
            try
            {
                // getData runs synchronously here; any exception it throws is caught below and its
                // message shown through IMessage.ShortTime.
                DoaaList.ItemsSource = doaaBLL.getData();
                if (ShowLoading)
                {
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                DependencyService.Get<IMessage>().ShortTime(ex.Message);
            }
        }
        private void DoaaList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem after navigating lets the same item be chosen again; that
            // clearing raises this handler with null, which the check skips.
            var _Do3a = e.SelectedItem as Models.Doaa;
            if (_Do3a != null)
            {
                Navigation.PushAsync(new Do3aDetails(_Do3a.NO, false));
                DoaaList.SelectedItem = null;
            }
        }

        private Command courseTapCommand;
        public Command CourseTapCommand
        {
            get
            {
                // Created on first read and then reused, so every binding gets the same Command
                // instance.
                return courseTapCommand ?? (courseTapCommand =
           new Command(OnCourseTapped));
            }
        }
        private void OnCourseTapped(object obj)
        {
            // The cast assumes the command parameter is Syncfusion's ItemTappedEventArgs carrying
            // a Models.Doaa; any other parameter throws InvalidCastException.
            var _Do3a = (Models.Doaa)((Syncfusion.ListView.XForms.ItemTappedEventArgs)obj).ItemData;
            if (_Do3a != null)
            {
                Navigation.PushAsync(new Do3aDetails(_Do3a.NO, false));
                DoaaList.SelectedItem = null;
            }
        }
        SearchBar searchBar;
        private void FilterText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Kept in a field because FilterDoaa is called by the data source with only the item
            // and must read the current text from here.
            searchBar = sender as SearchBar;
            if (DoaaList.DataSource != null)
            {
                DoaaList.DataSource.Filter = FilterDoaa;
                // RefreshFilter runs FilterDoaa again over every item against the current
                // text.
                DoaaList.DataSource.RefreshFilter();
            }
        }
        private bool FilterDoaa(object obj)
        {
            // With no search bar seen yet or null text, every item passes.
            if (searchBar == null || searchBar.Text==null)
                return true;
            var model = obj as Models.Doaa;
            // Case-insensitive substring test: text "SA" keeps a title "Morning salat", since "sa"
            // is in "morning salat"; empty text keeps every item.
            if ((model.Title).ToLower().Contains(searchBar.Text.ToLower()))
                return true;

            return false;
        }
        private void DataSource_FilterChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var viewDoaa = new ObservableCollection<Models.Doaa>();
            foreach (var detail in (sender as Syncfusion.DataSource.DataSource).DisplayItems)
            {
                viewDoaa.Add(detail as Models.Doaa);
            }
        }
        bool exittconf;
        EventHandler<AppThemeChangedEventArgs> themeChanged;
        async void ChckExit()
        {
            bool IfConfirmed = await DisplayAlert("", "هل تود الخروج من التطبيق", "نعم", "لا");
            if (IfConfirmed)
            {
                exittconf = true;
                Xamarin.Forms.DependencyService.Get<ICloseApp>().CloseApp();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // ChckExit returns at its first await, so true is returned before the user answers;
            // this consumes the back press, and the app closes only if the dialog is confirmed.
            exittconf = true;
            ChckExit();
            return exittconf;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var currentTheme = Application.Current.RequestedTheme;
            // The same background rules as the constructor are applied whenever the system theme
            // changes; the handler of an earlier appearance is replaced, not added to.
            if (themeChanged != null)
                Application.Current.RequestedThemeChanged -= themeChanged;
            // The lambda writes the new theme into the captured currentTheme local before applying
            // the same background rules as the constructor.
            themeChanged = (s, a) =>
            {
                currentTheme = a.RequestedTheme;
                if (currentTheme == OSAppTheme.Dark)
                {
                    BackgroundImageSource = null;
                    BackgroundColor = Color.Black;
                }
                else if (currentTheme == OSAppTheme.Light)
                {
                    BackgroundImageSource = ImageSource.FromResource("Doaa.Images.B14.png");
                    BackgroundColor = Color.Transparent;
                }
            };
            Application.Current.RequestedThemeChanged += themeChanged;
        }
    }
}
