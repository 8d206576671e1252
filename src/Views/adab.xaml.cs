using System;
using System.Collections.Generic;
using Doaa.Base;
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
            BindingContext = this;
            LoadData(true);
        }
        private async void LoadData(bool ShowLoading)
        {
            if (ShowLoading)
            {
                IsBusy = true;
            }

            var _DoaaBLL = new DoaaBLL();
            try
            {

                var _AdabConst = new AdabList();
                List<Models.Doaa> _Donations = _AdabConst.GetAdabList();
                DoaaList.ItemsSource = _Donations;
                IsBusy = false;
            }
            catch (Exception exc)
            {
                IsBusy = false;
               
            }
        }

        protected override bool OnBackButtonPressed()
        {
            var currentPage = this.GetType().Name;
            exittconf = true;
            ChckExit();

            // Returns true before the dialog is answered, because ChckExit is async void and is
            // not awaited. True tells Xamarin.Forms the back press is handled, so the page stays
            // open until the user picks "نعم".
            return exittconf;
        }

        private async void ChckExit()
        {
            // DisplayAlert returns true for the accept button "نعم". On "لا" nothing runs and the
            // app stays open.
            if (await DisplayAlert("", "هل تود الخروج من التطبيق", "نعم", "لا"))
            {
                exittconf = true;

                DependencyService.Get<Contracts.Services.General.ICloseApp>()
                    .CloseApp();
            }
        }


    }
}
