/*
 * Plain settable data holding an image source, a title and subtitle text.
 */
using Xamarin.Forms;

namespace LanmeRix.Models.Lists
{
    public class IconTitleRow
    {
        public ImageSource Icon { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
    }
}
