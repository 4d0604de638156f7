/*
 * Defines a list cell whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.Medicines
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SpecialtyMedicineViewCell : ViewCell
	{
		public SpecialtyMedicineViewCell ()
		{
			// Builds the XAML-declared views and assigns their named element fields.
			InitializeComponent ();
		}
    }
}
