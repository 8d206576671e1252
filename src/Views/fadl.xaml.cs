/*
 * Fills the DoaaList view from TimeList when the page is built. On the hardware back button it
 * asks for confirmation and closes the app through the platform's ICloseApp service.
 */
using Doaa.Constants;
using Doaa.Contracts.Services.General;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class fadl : ContentPage
    {
        bool exittconf;
        public fadl()
        {
            InitializeComponent();
            LoadData();

        }

        private void LoadData()
        {
            // Binds the page to itself so XAML bindings such as IsBusy resolve against this page.
            this.BindingContext = this;
            LoadData(true);
        }

        private async void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                this.IsBusy = true;
            }
            try
            {
                TimeList timeList = new TimeList();
                DoaaList.ItemsSource = timeList.GetTimeList();
                this.IsBusy = false;
            }
            catch (Exception)
            {
                // Any load failure is swallowed and only the busy flag is cleared, leaving the
                // list empty.
                this.IsBusy = false;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            exittconf = true;
            ChckExit();
            // ChckExit is not awaited, so this returns true before the alert is answered, and the
            // default back navigation is always cancelled.
            return exittconf;
        }

        private async void ChckExit()
        {

            var result = await DisplayAlert("", "هل تود الخروج من التطبيق", "نعم", "لا");
            if (result)
            {
                exittconf = true;
                // Only a "yes" answer reaches the platform close call.
                DependencyService.Get<ICloseApp>().CloseApp();
            }

        }
    }
}
