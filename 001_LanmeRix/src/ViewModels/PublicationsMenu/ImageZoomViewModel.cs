/*
 * Holds the image source that the zoom page binds to.
 */
using LanmeRix.Database;

namespace LanmeRix.ViewModels.PublicationsMenu
{
    class ImageZoomViewModel : BaseViewModel
    {
        public Xamarin.Forms.ImageSource ImageToZoom { get; set; }
    }
}
