/*
 * Lists the publications of one catalog using single-line expanded icon cells. The view model is
 * resolved from the container, given the catalog, and wrapped in a generic list view model that
 * becomes the binding context.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.PublicationsMenu;
using LanmeRix.Views.Generics;
using Grace.DependencyInjection;


namespace LanmeRix.Views.PublicationsMenu
{
    public class PublicationsView : ListPage
    {
        public PublicationsView(Catalog catalog)
        {
            SetItemTemplate(typeof(SingleLineExpandedIconViewCell));
            var viewModel = AppContainer.Container.Locate<PublicationsViewModel>();
            viewModel.Catalog = catalog;
            BindingContext = new ListViewModel<PublicationNR>(viewModel);
        }
    }
}
