/*
 * Opens on the second tab, so the XAML must define two or more children.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views
{
	public partial class PressureView : TabbedPage
	{
		public PressureView ()
		{
			InitializeComponent ();
            CurrentPage = Children[1];
		}
	}
}
