namespace LanmeRix.ViewModels.AffiliateServices.VioletPoint
{
    using LanmeRix.Services.Loading;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Network.Api;
    using LanmeRix.Views.AffiliateServices.VioletPoint;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// Class violet directory city view model
    /// </summary>
    public class VioletDirectoryCityViewModel
    {
        /// <summary>
        /// The page service
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The violet point service
        /// </summary>
        private readonly IVioletPointService _violetPointService;
        /// <summary>
        /// The loading service
        /// </summary>
        private readonly ILoadingService _loadingService;
        /// <summary>
        /// Gets the on clicked command.
        /// </summary>
        /// <value>
        /// The on clicked command.
        /// </value>
        public ICommand OnClickedCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VioletDirectoryCityViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="violetPointService">The violet point service.</param>
        /// <param name="loadingService">The loading service.</param>
        public VioletDirectoryCityViewModel(INavigationService pageService, IVioletPointService violetPointService, ILoadingService loadingService)
        {
            _pageService = pageService;
            _violetPointService = violetPointService;
            _loadingService = loadingService;
            OnClickedCommand = new Command(async vm => await OnClicked(vm));
        }

        /// <summary>
        /// Called when [clicked].
        /// </summary>
        /// <param name="e">The e.</param>
        private async Task OnClicked(object e)
        {
            _loadingService.Show("Buscando directorio...");
            // The city code comes from the tapped Button's CommandParameter, so each city button
            // must carry an integer parameter or the parse throws.
            int municipio = int.Parse((((Button)e).CommandParameter).ToString());
            // The directory is fetched here, before navigating, so the next page receives the list
            // already loaded.
            var response = await _violetPointService.GetDirectory(new Models.NetworkRequests.VioletPointParams { Municipio = municipio});
            // The loading overlay is hidden only after the request completes; if GetDirectory
            // throws, it stays shown.
            _loadingService.Hide();

            // The city code goes to the next view along with the response, for its title.
            await _pageService.PushAsync(new VioletDirectoryView(response, municipio));
        }
    }

}
