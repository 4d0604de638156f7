/*
 * A Xamarin.Forms list cell whose content comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourPrescription
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicineViewCell : ViewCell
    {
        public MedicineViewCell()
        {
            // Builds the XAML-declared layout into this cell.
            InitializeComponent();
        }
    }
}
