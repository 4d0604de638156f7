/*
 * A Xamarin.Forms list cell whose layout comes from companion XAML.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.YourPrescription
{
	public partial class PrescriptionViewCell : ViewCell
	{
		/// <summary>
		/// InitializeComponent builds the XAML-declared content; without it the cell stays empty.
		/// </summary>
		public PrescriptionViewCell() => InitializeComponent();
	}
}
