/*
 * Row template for body mass entries, with its layout built by InitializeComponent from the paired
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
	public partial class BodyMassEntryViewCell : ViewCell
	{
		public BodyMassEntryViewCell()
		{
			InitializeComponent();
		}
	}
}
