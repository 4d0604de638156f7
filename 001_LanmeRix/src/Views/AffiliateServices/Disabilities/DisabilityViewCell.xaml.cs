/*
 * Code-behind for a Xamarin.Forms list cell whose content is defined in build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.Disabilities
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisabilityViewCell : ViewCell
    {
        public DisabilityViewCell ()
        {
            // Builds the cell's content from its XAML; without this call the cell shows nothing.
            InitializeComponent();
        }
    }
}
