namespace LanmeRix.ViewModels.AffiliateServices.VioletPoint
{
    using LanmeRix.Models.NetworkResponses;
    using LanmeRix.Services.Loading;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Network.Api;
    using LanmeRix.Services.Session;
    using LanmeRix.ViewModels.Contracts;
    using LanmeRix.Views.AffiliateServices.VioletPoint;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// class of viole directory
    /// </summary>
    public class VioletDirectoryViewModel : BaseViewModel, IListInfo<VioletPoint>, ITappableItem
    {
        /// <summary>
        /// The page service
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The loading service
        /// </summary>
        private readonly ILoadingService _loadingService;
        /// <summary>
        /// The session service
        /// </summary>
        private readonly ISessionService _sessionService;
        /// <summary>
        /// The violet point service
        /// </summary>
        private readonly IVioletPointService _violetPointService;
        /// <summary>
        /// The violet points.
        /// </summary>
        private IList<VioletPoint> _violetPoints;
        /// <summary>
        /// The municipio
        /// </summary>
        private int _Municipio;
        /// <summary>
        /// The municipio desc
        /// </summary>
        private string _MunicipioDesc;
        /// <summary>
        /// Gets or sets the violet points.
        /// </summary>
        /// <value>
        /// The violet points.
        /// </value>
        public IList<VioletPoint> violetPoints
        {
            get
            {
                return _violetPoints;
            }
            set
            {
                SetValue(ref _violetPoints, value);
            }
        }

        /// <summary>
        /// Gets or sets the municipio.
        /// </summary>
        /// <value>
        /// The municipio.
        /// </value>
        public int Municipio
        {
            get => _Municipio;
            set
            {
                SetValue(ref _Municipio, value);
                // The same city-code mapping as the detail view, with the name wrapped in
                // parentheses so GetTitle can append it directly; unknown codes show as San
                // Quintín.
                MunicipioDesc = Municipio == 1 ? "(Mexicali)" : Municipio == 2 ? "(Tijuana)" : Municipio == 3 ? "(Ensenada)" : Municipio == 4 ? "(Rosarito)" : Municipio == 5 ? "(Tecate)" : Municipio == 6 ? "(San Felipe)" : "(San Quintín)";
            }
        }

        /// <summary>
        /// Gets or sets the municipio desc.
        /// </summary>
        /// <value>
        /// The municipio desc.
        /// </value>
        public string MunicipioDesc
        {
            get => _MunicipioDesc;
            set
            {
                SetValue(ref _MunicipioDesc, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VioletDirectoryViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="loadingService">The loading service.</param>
        /// <param name="sessionService">The session service.</param>
        /// <param name="violetPointService">The violet point service.</param>
        public VioletDirectoryViewModel(INavigationService pageService, ILoadingService loadingService, ISessionService sessionService, IVioletPointService violetPointService)
        {
            _pageService = pageService;
            _loadingService = loadingService;
            _sessionService = sessionService;
            _violetPointService = violetPointService;
        }
        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            // Yields for example "Puntos Violeta (Tijuana)" when Municipio is 2.
            return "Puntos Violeta " + MunicipioDesc;
        }

        /// <summary>
        /// Gets the loading message.
        /// </summary>
        /// <returns></returns>
        public string GetLoadingMessage()
        {
            return "Buscando los puntos violetas";
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <returns></returns>
        public string GetErrorMessage()
        {
            return "No se pudo obtener la información de los puntos violetas.";
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public async Task<IList<VioletPoint>> GetItems()
        {
            return _violetPoints;
        }

        /// <summary>
        /// called when [item tapped].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public async Task OnItemTapped(object item)
        {
            _loadingService.Show("Cargando...");
            // A tapped item that is not a VioletPoint reaches the detail view as null.
            VioletPoint violetPoint = item as VioletPoint;
            // The overlay is hidden right after being shown, since nothing is loaded between the
            // two calls.
            _loadingService.Hide();
            await _pageService.PushAsync(new DetailVioletPointView(violetPoint));
        }
    }
}
