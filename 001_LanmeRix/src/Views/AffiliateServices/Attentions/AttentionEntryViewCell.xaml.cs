/*
 * A Xamarin.Forms list cell whose layout is defined in XAML.
 */
using Xamarin.Forms;

namespace LanmeRix.Views.AffiliateServices.Attentions
{
    public partial class AttentionEntryViewCell : ViewCell
    {
        public AttentionEntryViewCell()
        {
            // Builds the cell's views from that XAML markup.
            InitializeComponent();
        }
    }
}
