/*
 * Shows affiliates in a list page with single-line avatar cells, bound to a family view model
 * taken from the app container.
 */
using LanmeRix.Enums;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Family;
using LanmeRix.Views.Generics;

namespace LanmeRix.Views.Family
{
    public class FamilyView : ListPage
    {
        public FamilyView(YourServicesMenuItem serviceType)
        {
            SetItemTemplate(typeof(SingleLineAvatarViewCell));

            var viewModel = AppContainer
                           .Container
                           .Locate<FamilyViewModel>();
            // The service type is set on the view model before it is wrapped for binding.
            viewModel.ServiceType = serviceType;
            BindingContext = new ListViewModel<Affiliate>(viewModel);
        }
    }
}
