/*
 * Fills the DoaaList view with AdabList items when the page is built, and turns the back button
 * into a yes/no prompt that closes the app through an ICloseApp platform service.
 */
using System;
using Doaa.Constants;
using Doaa.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class adab : ContentPage
    {
        public adab()
        {
            InitializeComponent();
            LoadData();
        }

        bool exittconf = false;
        private void LoadData()
        {
            // The page is its own binding source, so XAML bindings such as IsBusy resolve against
            // it.
            BindingContext = this;
            LoadData(true);
        }
        private async void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
            }

            try
            {

                var _AdabConst = new AdabList();
                DoaaList.ItemsSource = _AdabConst.GetAdabList();
                IsBusy = false;
            }
            catch (Exception)
            {
                // Clearing IsBusy here keeps a busy indicator from staying on when loading throws.
                IsBusy = false;
               
            }
        }

        protected override bool OnBackButtonPressed()
        {
            exittconf = true;
            ChckExit();

            // ChckExit returns at its first await, before the user answers, so this is always
            // true, the back press counts as handled and the page stays.
            return exittconf;
        }

        private async void ChckExit()
        {
            // Only the first button yields true and closes the app.
            if (await DisplayAlert("", "هل تود الخروج من التطبيق", "نعم", "لا"))
            {
                exittconf = true;

                DependencyService.Get<Contracts.Services.General.ICloseApp>()
                    .CloseApp();
            }
        }


    }
}
