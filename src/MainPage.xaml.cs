/*
 * Content page whose layout is defined wholly in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
