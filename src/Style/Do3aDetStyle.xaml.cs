/*
 * Code-behind for a XAML-compiled resource dictionary whose members the linker must keep.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Doaa.Style
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[Preserve(AllMembers = true)]
	public partial class Do3aDetStyle : ResourceDictionary
	{
		public Do3aDetStyle()
		{
			// Fills this dictionary with the resources declared in its paired XAML markup.
			InitializeComponent();
		}
	}
}
