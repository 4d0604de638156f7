/*
 * Code-behind that loads the light theme's XAML resources through InitializeComponent.
 */
using Xamarin.Forms;

namespace LanmeRix.Themes
{
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            InitializeComponent();
        }
    }
}
