/*
 * Lists the sections of one catalog type as single-line avatar cells. The view model is resolved
 * from the container, given the type, and wrapped in a generic list view model of Catalog items
 * that becomes the binding context.
 */
using LanmeRix.Enums;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.PublicationsMenu;
using LanmeRix.Views.Generics;
using Grace.DependencyInjection;

namespace LanmeRix.Views.PublicationsMenu
{
    public class SectionsView : ListPage
    {
        public SectionsView(CatalogType catalogType)
        {
            SetItemTemplate(typeof(SingleLineAvatarViewCell));
            var viewModel = AppContainer.Container.Locate<SectionsViewModel>();
            viewModel.CatalogType = catalogType;
            BindingContext = new ListViewModel<Models.NetworkResponses.Catalog>(viewModel);
        }
    }
}
