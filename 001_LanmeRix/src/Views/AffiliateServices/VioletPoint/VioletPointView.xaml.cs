/*
 * Shows the violet point page and forwards each of its three click handlers to the matching
 * command on a VioletPointViewModel from the app container.
 */
using LanmeRix.ViewModels.AffiliateServices.VioletPoint;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.VioletPoint {
    public partial class VioletPointView : ContentPage {
        public VioletPointView() {
            // The binding context is set before InitializeComponent, so the view model is already
            // in place when the XAML elements are created.
            BindingContext = AppContainer.Container.Locate<VioletPointViewModel>();

            InitializeComponent();
        }

        /// <summary>
        /// The event args are passed on as the command parameter.
        /// </summary>
        void OnClickedSurvey(object sender, EventArgs e) {
            (BindingContext as VioletPointViewModel).OnClickedSurveyCommand.Execute(e);
        }

        void OnClickedDirectory(object sender, EventArgs e) {
            (BindingContext as VioletPointViewModel).OnClickedGetDirectoryCommand.Execute(e);
        }

        void OnClickedCall911(object sender, EventArgs e) {
            (BindingContext as VioletPointViewModel).OnClickedCall911Command.Execute(e);
        }
    }
}
