/*
 * Declares a compiled XAML resource dictionary whose entries come from its markup.
 */
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Doaa.Themes
{
    [Preserve(AllMembers = true)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTheme : Xamarin.Forms.ResourceDictionary
    {
        public DarkTheme()
        {
            // Fills the dictionary from the compiled XAML; without this call it has no entries.
            InitializeComponent();
        }
    }
}
