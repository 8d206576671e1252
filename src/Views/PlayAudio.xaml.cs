/*
 * Code-behind for a content page whose constructor builds its controls from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayAudio : ContentPage
    {
        public PlayAudio()
        {
            // Must run first, before any named XAML control is accessed.
            InitializeComponent();
        }
    }
}
