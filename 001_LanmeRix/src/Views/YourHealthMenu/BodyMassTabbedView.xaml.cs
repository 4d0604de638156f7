/*
 * Tabbed page that opens on its second tab rather than the first.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    public partial class BodyMassView : TabbedPage
    {
        public BodyMassView()
        {
            InitializeComponent();
            // Tabs exist only after InitializeComponent, and this index needs at least two.
            CurrentPage = Children[1];
        }
    }
}
