/*
 * Hosts the app's side menu and swaps the detail area between content pages. The constructor and
 * each menu handler wrap a new root page (AllDoaa, AudioListPage, FavDoaa, Settings, fadl or adab)
 * in a NavigationPage. Each one colours that page's bar from the application resources
 * "HeaderColor" and "HeadertextColor", installs it as Detail and closes the menu. The share entry
 * hands off to AccountBll. The close entry asks for confirmation before calling a
 * platform-specific ICloseApp service.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Doaa.Contracts.Services.General;
using Xamarin.Essentials;


namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDet : MasterDetailPage
    {
        public MasterDet()
        {
            InitializeComponent();
            // The first screen is the AllDoaa page, the same one the ShowALL menu entry gives.
            var navigationPage=new NavigationPage(new AllDoaa());
            // The cast needs both resource keys to hold Color values. Every handler repeats these
            // two keys, so renaming a key means changing each handler.
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];

            // Assigning a new Detail drops the previous navigation stack, so each menu choice
            // starts from its own single-page stack.
            Detail = navigationPage;
            // Setting IsPresented to false hides the menu so the newly set detail page is visible.
            IsPresented = false;

        }

        private void ShowALL(object sender, EventArgs args)
        {
            // This handler and the five below differ only in the root page they construct.
            var navigationPage=new NavigationPage(new AllDoaa());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];
            Detail = navigationPage;
            IsPresented = false;
        }

        private void Audiodoaa(object sender, EventArgs args)
        {
            var navigationPage=new NavigationPage(new AudioListPage());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];
            ;
           Detail = navigationPage;
            IsPresented = false;
        }

        private void Showfav(object sender, EventArgs args)
        {
            var navigationPage=new NavigationPage(new FavDoaa());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];
            ;
           Detail = navigationPage;
            IsPresented = false;
        }

   
    
        private void Settings(object sender, EventArgs args)
        {
            var navigationPage=new NavigationPage(new Settings());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];
            ;
           Detail = navigationPage;
            IsPresented = false;
        }

        private void Fadl(object sender, EventArgs args)
        {
            var navigationPage=new NavigationPage(new fadl());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];
            ;
           Detail = navigationPage;
            IsPresented = false;
        }

        private void adab(object sender, EventArgs args)
        {
            var navigationPage=new NavigationPage(new adab());
            navigationPage.BarBackgroundColor = (Color)Application.Current.Resources["HeaderColor"];
            navigationPage.BarTextColor = (Color)Application.Current.Resources["HeadertextColor"];
            ;
           Detail = navigationPage;
            IsPresented = false;
        }

        private void ShareApp(object sender, EventArgs args)
        {
          // Passes the event on to Share, which creates an AccountBll and calls its Share method.
          Share(sender,args);
        }
        private async Task Share(object sender, EventArgs args)
        {
              var accountBll=new Doaa.Base.AccountBll();
            accountBll.Share();
        }
        private void close(object sender, EventArgs args)
        {
            ExitConfirmation();
        }

        async void ExitConfirmation()
        {
            // DisplayAlert returns true only when the accept button, the third argument, is
            // tapped. Dismissing or tapping the fourth argument returns false and leaves the app
            // running.
            bool answer = await DisplayAlert("من دعاء النبي", "هل تود الخروج من التطبيق؟", "نعم", "لا");
            if (answer == true)
            {
                try
                {
                    // DependencyService resolves the platform's ICloseApp implementation. Any
                    // exception raised here is caught and ignored, so the app simply stays open.
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
                catch (Exception)
                {
               
                }

            }
        }


  


    }
}
