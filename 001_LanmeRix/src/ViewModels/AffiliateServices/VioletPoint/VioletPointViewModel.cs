namespace LanmeRix.ViewModels.AffiliateServices.VioletPoint
{
    using LanmeRix.Services.Dialer;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Views.AffiliateServices.VioletPoint;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    /// <summary>
    /// class viewmodel of violet point
    /// </summary>
    public class VioletPointViewModel : BaseViewModel
    {
        /// <summary>
        /// The page service
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The dialer service
        /// </summary>
        private readonly IDialer _dialerService;

        /// <summary>
        /// Gets the on clicked survey command.
        /// </summary>
        /// <value>
        /// The on clicked survey command.
        /// </value>
        public ICommand OnClickedSurveyCommand { get; }
        /// <summary>
        /// Gets the on clicked call911 command.
        /// </summary>
        /// <value>
        /// The on clicked call911 command.
        /// </value>
        public ICommand OnClickedCall911Command { get; }
        /// <summary>
        /// Gets the on clicked get directory command.
        /// </summary>
        /// <value>
        /// The on clicked get directory command.
        /// </value>
        public ICommand OnClickedGetDirectoryCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VioletPointViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="dialerService">The dialer service.</param>
        public VioletPointViewModel(INavigationService pageService,
            IDialer dialerService)
        {
            _pageService = pageService;
            _dialerService = dialerService;
            OnClickedSurveyCommand = new Command(async (vm) => await LaunchSurvey());
            // Dials 911 directly, with no confirmation step.
            OnClickedCall911Command = new Command((vm) => CallEmergencyPhone());
            OnClickedGetDirectoryCommand = new Command(async (vm) => await LaunchDirectory());
        }

        /// <summary>
        /// Launches the directory.
        /// </summary>
        /// <returns></returns>
        private async Task LaunchDirectory()
        {
            // Opens the city picker; the directory itself is fetched after a city is chosen.
            await _pageService.PushAsync(new VioletDirectoryCityView());
        }

        /// <summary>
        /// Calls the emergency phone.
        /// </summary>
        private void CallEmergencyPhone()
        {
            _dialerService.Open("911");
        }

        /// <summary>
        /// Launches the survey.
        /// </summary>
        /// <returns></returns>
        private async Task LaunchSurvey()
        {
            await _pageService.PushAsync(new VioletPointSurveyView());
        }
    }
}
