/*
 * Displays one clinic card by resolving a view model from the container, giving it the clinic,
 * binding it, then asking it to show the info; map and call taps go to its commands.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClinicDetailView : ContentPage
    {
        public ClinicDetailView(Models.NetworkResponses.ClinicCard clinic)
        {
            InitializeComponent();

            var vm = AppContainer.Container.Locate<ViewModels.MainMenu.ClinicDetailViewModel>();

            // The clinic is set before binding and before ShowClinicInfo, so both work from this
            // card.
            vm.SetClinic(clinic);
            BindingContext = vm;

            vm.ShowClinicInfo();
        }
        /// <summary>
        /// Passes the event args, while the call handler passes the sender.
        /// </summary>
        private void Map_Clicked(object sender, EventArgs e)
        {
            (BindingContext as ViewModels.MainMenu.ClinicDetailViewModel).LocateCommand.Execute(e);
        }

        private void Call_Clicked(object sender, EventArgs e)
        {
            (BindingContext as ViewModels.MainMenu.ClinicDetailViewModel).CallCommand.Execute(sender);
        }

    }
}
