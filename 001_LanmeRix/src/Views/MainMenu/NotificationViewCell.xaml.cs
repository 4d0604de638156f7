/*
 * A list cell with no code of its own; its layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationViewCell : ViewCell
    {
        public NotificationViewCell()
        {
            // Builds the controls declared in the paired XAML.
            InitializeComponent();
        }
    }
}
