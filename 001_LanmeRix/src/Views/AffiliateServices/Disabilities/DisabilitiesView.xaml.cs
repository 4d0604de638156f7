/*
 * Shows a list page of Disability items, each drawn with a DisabilityViewCell and no separators,
 * bound to a view model resolved from the app container.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.AffiliateServices.Disabilities;
using LanmeRix.Views.Generics;
using LanmeRix.Views.PlatformSpecific;
using Xamarin.Forms;

namespace LanmeRix.Views.AffiliateServices.Disabilities
{
    public class DisabilitiesView : ListPage
    {
        public DisabilitiesView()
        {
            SetItemTemplate(typeof(DisabilityViewCell));
            SetSeparatorVisibility(SeparatorVisibility.None);
            var disabilitiesViewModel = AppContainer.Container.Locate<DisabilitiesViewModel>();
            // The resolved view model is passed into a generic ListViewModel typed to Disability,
            // which becomes the page's binding context.
            BindingContext =
                new ListViewModel<Disability>(disabilitiesViewModel);
        }
    }
}
