/*
 * Supplies a list page with the catalogs of one CatalogType, fetched from the publications
 * service, plus the page's fixed title, loading text and error text. A tapped catalog opens a
 * PublicationsView for it. CatalogType must be set before GetItems runs, because it becomes the
 * request's IdCatalogo.
 */
using LanmeRix.Enums;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.PublicationsMenu;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanmeRix.ViewModels.PublicationsMenu
{
    public class CatalogsViewModel : IListInfo<Catalog>, ITappableItem
    {
        public CatalogType CatalogType { get; set; }
        private readonly INavigationService _pageService;
        private readonly IPublicationsService _categoriesService;

        public CatalogsViewModel(INavigationService pageService, IPublicationsService categoriesService)
        {
            _pageService = pageService;
            _categoriesService = categoriesService;
        }

        public string GetTitle()
        {
            return "Catálogos";
        }

        public string GetLoadingMessage()
        {
            return "Cargando catálogos...";
        }

        public string GetErrorMessage()
        {
            return "No se encontraron catálogos, por favor intente más tarde";
        }

        /// <summary>
        /// The enum value is sent as its integer, so the numeric values of CatalogType must match
        /// the server's catalog ids.
        /// </summary>
        private CatalogParams GetParameters()
        {
            return new CatalogParams()
            {
                IdCatalogo = (int)CatalogType
            };
        }

        /// <summary>
        /// The tapped item is cast to Catalog and handed unchanged to the new PublicationsView.
        /// </summary>
        public async Task OnItemTapped(object item)
        {
            var catalog = item as Catalog;
            await LaunchPublicationsView(catalog);
        }

        private async Task LaunchPublicationsView(Catalog catalog) {
            await _pageService.PushAsync(new PublicationsView(catalog));
        }

        public async Task<IList<Catalog>> GetItems()
        {
            CatalogParams parameters = GetParameters();
            IList<Catalog> catalogs = await _categoriesService.GetCatalogs(parameters);
            return catalogs;
        }
    }
}
