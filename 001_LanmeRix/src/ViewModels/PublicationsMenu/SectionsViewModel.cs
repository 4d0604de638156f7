/*
 * Supplies a list page with the sections of one CatalogType from the publications service, under a
 * fixed title. Tapping a section does not open publications. It opens a CatalogsView whose catalog
 * type is the tapped section's IDCATALOGO, so sections drill down into catalogs, which in turn
 * lead to publications.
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
    public class SectionsViewModel : IListInfo<Catalog>, ITappableItem
    {
        public CatalogType CatalogType { get; set; }
        private readonly INavigationService _pageService;
        private readonly IPublicationsService _categoriesService;

        public SectionsViewModel(INavigationService pageService, IPublicationsService categoriesService)
        {
            _pageService = pageService;
            _categoriesService = categoriesService;
        }

        public string GetTitle()
        {
            return "Tus Temas de Interés";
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
        /// CatalogType must be set before GetItems runs; its integer value is sent as IdCatalogo.
        /// </summary>
        private CatalogParams GetParameters()
        {
            return new CatalogParams()
            {
                IdCatalogo = (int)CatalogType
            };
        }

        public async Task OnItemTapped(object item)
        {
            var catalog = item as Catalog;
            await LaunchPublicationsView(catalog);
        }

        /// <summary>
        /// The section's IDCATALOGO is cast straight to CatalogType, so the server's section ids
        /// must match that enum's values.
        /// </summary>
        private async Task LaunchPublicationsView(Catalog catalog) {
            await _pageService.PushAsync(new CatalogsView((CatalogType)catalog.IDCATALOGO));
        }

        public async Task<IList<Catalog>> GetItems()
        {
            CatalogParams parameters = GetParameters();
            IList<Catalog> sections = await _categoriesService.GetCatalogs(parameters);
            return sections;
        }
    }
}
