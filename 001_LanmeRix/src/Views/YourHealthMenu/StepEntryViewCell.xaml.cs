/*
 * Code-behind for a list cell whose layout InitializeComponent builds from its XAML.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.YourHealthMenu
{
    public partial class StepEntryViewCell : ViewCell
    {
        public StepEntryViewCell()
        {
            InitializeComponent();
        }
    }
}
