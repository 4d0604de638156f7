/*
 * A list cell whose layout is defined entirely in its XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Generics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleLineSmallIconViewCell : ViewCell
    {
        public SingleLineSmallIconViewCell()
        {
            // Builds that markup into the cell's content.
            InitializeComponent();
        }
    }
}
