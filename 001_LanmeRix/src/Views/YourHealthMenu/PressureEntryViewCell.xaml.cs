/*
 * Defines a list cell for pressure entries; its constructor only loads the layout defined in XAML
 * through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    public partial class PressureEntryViewCell : ViewCell
    {

        public PressureEntryViewCell()
        {
            InitializeComponent();
        }
    }
}
