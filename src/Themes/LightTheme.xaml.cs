using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Doaa.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LightTheme : ResourceDictionary
    {
    }
}
