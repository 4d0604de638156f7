/*
 * Shows one image for zooming by handing it to a view model resolved from the container. The page
 * sends one orientation message when it appears and one when it leaves on Android. On other
 * platforms, leaving the page makes the orientation service force portrait.
 */
using LanmeRix.Services.Orientation;
using LanmeRix.ViewModels.PublicationsMenu;
using Grace.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.PublicationsMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageZoomView : ContentPage
    {
        public ImageZoomView(ImageSource imageSource)
        {
            var viewModel = AppContainer.Container.Locate<ImageZoomViewModel>();
            viewModel.ImageToZoom = imageSource;
            BindingContext = viewModel;
            // The binding context is set before InitializeComponent, so the XAML-built elements
            // inherit the view model as soon as they are created.
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.Android)
                MessagingCenter.Send(this, "allowLandScapePortrait");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (Device.RuntimePlatform == Device.Android)
                MessagingCenter.Send(this, "preventLandScape");
            else
            {
                var orientationService = AppContainer.Container.Locate<IOrientationService>();
                orientationService.ForcePortrait();
            }
        }
    }
}
