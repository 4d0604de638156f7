/*
 * Builds a prescriptions list page for one affiliate, with PrescriptionViewCell rows and no
 * separators, bound through a ListViewModel to a container-resolved PrescriptionsViewModel.
 */
using Grace.DependencyInjection;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.YourPrescription;
using LanmeRix.Views.Generics;
using Xamarin.Forms;

namespace LanmeRix.Views.YourPrescription
{
    public class PrescriptionsView : ListPage
    {
        public PrescriptionsView(Affiliate affiliate)
        {
            SetItemTemplate(typeof(PrescriptionViewCell));
            
            SetSeparatorVisibility(SeparatorVisibility.None);

            var viewModel = AppContainer.Container.Locate<PrescriptionsViewModel>();

            // Set before the view model is wrapped, so the ListViewModel gets a view model that
            // already holds the affiliate.
            viewModel.Affiliate = affiliate;
            
            // Add connector
            BindingContext = new ListViewModel<Models.NetworkResponses.Prescription>(viewModel);
        }
    }
}
