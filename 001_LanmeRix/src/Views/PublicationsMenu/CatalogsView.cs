/*
 * Lists the catalogs of one catalog type using single-line avatar cells. The view model is
 * resolved from the container, given the type, and wrapped in a generic list view model that
 * becomes the binding context.
 */
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.PublicationsMenu;
using LanmeRix.Views.Generics;
using LanmeRix.Enums;
using Grace.DependencyInjection;


namespace LanmeRix.Views.PublicationsMenu
{
    public class CatalogsView : ListPage
    {
        public CatalogsView(CatalogType catalogType)
        {
            SetItemTemplate(typeof(SingleLineAvatarViewCell));
            var viewModel = AppContainer.Container.Locate<CatalogsViewModel>();
            viewModel.CatalogType = catalogType;
            BindingContext = new ListViewModel<Models.NetworkResponses.Catalog>(viewModel);
        }
    }
}
