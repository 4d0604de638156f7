/*
 * Code-behind that loads the dark theme's XAML resources through InitializeComponent.
 */
using Xamarin.Forms;

namespace LanmeRix.Themes
{
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            InitializeComponent();
        }
    }
}
