/*
 * Shows a publication's detail by passing it to a view model resolved from the container, whose
 * appearing command runs each time the page appears. Image clicks are passed to a view model
 * command with the image as its parameter. The page's allocated width is used to stretch images to
 * that width while keeping their ratio.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.PublicationsMenu;
using System;
using Grace.DependencyInjection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.PublicationsMenu
{
    public partial class PublicationDetailView : ContentPage
    {
        /// <summary>
        /// The width last allocated to the page, which stays 0 until the first size allocation.
        /// </summary>
        double _containerWidth;

        public PublicationDetailView(PublicationNR publication)
        {
            var viewModel = AppContainer.Container.Locate<PublicationDetailViewModel>();
            viewModel.ServerPublication = publication;
            BindingContext = viewModel;
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as PublicationDetailViewModel).OnAppearingCommand.Execute(null);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            _containerWidth = width;
        }

        void OnContentImageClicked(object sender, EventArgs e)
        {
            var viewModel = BindingContext as PublicationDetailViewModel;
            viewModel.OnContentImageClickedCommand.Execute(sender);
        }

        void OnImageSizeChanged(object sender, EventArgs e)
        {
            var image = (Image)sender;

            // Sizes of 1 or less mean the image is not measured yet. The width check stops the
            // resize from repeating once the image already requests the container width.
            if (image.Width > 1 && 
                image.Height > 1 && 
                image.WidthRequest != _containerWidth)
            {
                var rWidth = image.Width;
                var rHeight = image.Height;

                // This keeps the aspect ratio: a 200x100 image on a page 400 wide gets a height of
                // 200.
                var newHeight = (rHeight * _containerWidth) / rWidth;

                image.Aspect = Aspect.Fill; 
                image.WidthRequest = _containerWidth;
                image.HeightRequest = newHeight;
            }
        }
    }
}
