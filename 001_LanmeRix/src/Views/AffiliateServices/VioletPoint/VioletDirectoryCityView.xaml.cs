/*
 * Xamarin.Forms page that takes its view model from the Grace container before loading its XAML,
 * and forwards button clicks to that view model's OnClickedCommand with the clicked button as the
 * parameter.
 */
using System;
using Grace.DependencyInjection.Attributes;
using LanmeRix.ViewModels.AffiliateServices.VioletPoint;
using Plugin.Geolocator;
using Xamarin.Forms;

namespace LanmeRix.Views.AffiliateServices.VioletPoint
{
    ///<summary>
    ///Vista VioletDirectoryCityView
    ///</summary>
    public partial class VioletDirectoryCityView : ContentPage
    {
        ///<summary>
        ///Constructor
        ///</summary>
        public VioletDirectoryCityView()
        {
            // Setting the context before InitializeComponent means bindings see this view model as
            // soon as the XAML creates them.
            BindingContext = AppContainer.Container.Locate<VioletDirectoryCityViewModel>();
            InitializeComponent();
        }

        ///<summary>
        /// Evento click
        ///</summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            (BindingContext as VioletDirectoryCityViewModel).OnClickedCommand.Execute(sender);
        }
    }
}
