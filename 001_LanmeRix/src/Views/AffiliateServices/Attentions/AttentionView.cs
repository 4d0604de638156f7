/*
 * Shows one affiliate's attention entries as a list page, binding the page to a list wrapper
 * around a container-resolved view model that is given the affiliate.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.AffiliateServices.Attentions;
using LanmeRix.Views.Generics;

namespace LanmeRix.Views.AffiliateServices.Attentions
{
    public class AttentionView : ListPage
    {
        public AttentionView(Affiliate affiliate)
        {
            SetItemTemplate(typeof(AttentionEntryViewCell));
            var attentionViewModel = AppContainer.Container.Locate<AttentionHistoricViewModel>();
            var listViewModel = new ListViewModel<AttentionAffiliate>(attentionViewModel);
            // The affiliate is set on the inner view model, not the wrapper, before it becomes the
            // page's binding context.
            attentionViewModel.Affiliate = affiliate;
            BindingContext = listViewModel;
        }
    }
}
