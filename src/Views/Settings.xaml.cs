/*
 * Backs a settings page: on construction it fills the list lstvedios with reference data from
 * DoaaBLL. Changing the font size picker or pressing the default button shows a short toast
 * message through a platform service. An IsBusy flag raises a property change notification
 * whenever it is set.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Doaa.Base;
using Doaa.Base.Annotations;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPage, INotifyPropertyChanged
    {
        private bool _isBusy;


        public Settings()
        {
            InitializeComponent();
            // LoadData must follow InitializeComponent, because lstvedios is only created there
            // and would be null before it.
            LoadData();
          

        }
   

        private void Pickfontsize_SelectedIndexChanged(object sender, EventArgs e)
        {
          

            var val = sender as Picker;
            var val1 = val.SelectedItem;
            string dyn = val1.ToString();
   

            // The message service is resolved from DependencyService on each selection change, so
            // a platform implementation of IMessage must be registered.
            DependencyService.Get<Contracts.Services.General.IMessage>().ShortTime("تم تغيير حجم الخط");
        }

        private void Btndefault_Clicked(object sender, EventArgs e)
        {
            DependencyService.Get<Contracts.Services.General.IMessage>().ShortTime("تم استعادة الاعدادات الاصلية بنجاح");
        }

        private void Fontpick_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        // Load the reference data from the BLL class
        private void LoadData()
        {
            var doaaBLL = new DoaaBLL();

           // The list binds straight to what loadReference returns, and a new DoaaBLL is created
           // on each load.
           lstvedios.ItemsSource = doaaBLL.loadReference();
        }


        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                // Every assignment notifies, even when the value is unchanged.
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional invoke skips raising when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
