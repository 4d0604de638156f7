/*
 * A Xamarin.Forms list cell whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Generics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleLineAvatarViewCell : ViewCell
    {
        public SingleLineAvatarViewCell()
        {
            // Builds the XAML-declared child views into this cell.
            InitializeComponent();
        }
    }
}
