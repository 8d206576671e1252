/*
 * Menu page whose whole layout comes from its compiled XAML markup.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        public MenuPage()
        {
            // Builds the controls declared in XAML into this page.
            InitializeComponent();
        }
    }
}
