/*
 * Code-behind for a list cell whose layout is XAML compiled at build time.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServicesViewCell : ViewCell
	{
		public ServicesViewCell ()
		{
			// Builds the XAML-defined view; without this call the cell shows nothing.
			InitializeComponent ();
		}
	}
}
