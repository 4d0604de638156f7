/*
 * Backs the side menu. It builds the menu groups once from the list provider, using the app
 * version. Each time the menu appears, it refreshes the affiliate number, name, medical unit and
 * photo from the session. A tapped row is dispatched by its id: it either opens a page, calls
 * platform services for the map, the dialer and the widget, logs out, or swaps the light and dark
 * theme resources of the whole app.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Enums;
using LanmeRix.ExtensionMethods;
using LanmeRix.Models.Lists;
using LanmeRix.Services.AppInfo;
using LanmeRix.Services.Dialer;
using LanmeRix.Services.Email;
using LanmeRix.Services.Map;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Session;
using LanmeRix.Services.Widget;
using LanmeRix.Themes;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu
{
    public class MainMenuMasterViewModel : BaseViewModel
    {
        /// <summary>
        /// This coordinate pair is passed, together with the label, to the map service when the
        /// address row is tapped.
        /// </summary>
        private const double DrasanixCoordinateX = 32.640267;
        private const double DrasanixCoordinateY = -115.4717164;
        private readonly INavigationService _pageService;
        private readonly ISessionService _affiliateSessionService;
        private readonly IDialer _dialerService;
        private readonly IMap _map;
        private readonly IWidgetService _credentialWidget;
        private readonly IAppInfo _appInfo;
        /// <summary>
        /// Filled once in the constructor and not rebuilt when the menu appears again.
        /// </summary>
        private IList<NavigationGroup> _navigationGroups;
        private string _affiliateNumber;
        private string _username;
        private string _imageName;
        private string _MedicalUnit;
        private ImageSource _image;
        public ICommand OnAppearingCommand { get; }
        public ICommand TappedItemCommand { get; }

        public IList<NavigationGroup> NavigationGroups
        {
            get => _navigationGroups;
            set => SetValue(ref _navigationGroups, value);
        }

        public string AffiliateNumber
        {
            get => _affiliateNumber;
            set => SetValue(ref _affiliateNumber, value);
        }

        public string Username
        {
            get => _username;
            set => SetValue(ref _username, value);
        }

        public string ImageName
        {
            get => _imageName;
            set => SetValue(ref _imageName, value);
        }

        public string MedicalUnit
        {
            get => _MedicalUnit;
            set => SetValue(ref _MedicalUnit, value);
        }

        public ImageSource Image
        {
            get => _image;
            set => SetValue(ref _image, value);
        }

        public MainMenuMasterViewModel(INavigationService pageService,
                                       ISessionService affiliateSessionService,
                                       IDialer dialerService,
                                       IListItems<NavigationGroup> masterItems,
                                       IMap map,
                                       IWidgetService credentialWidget,
                                       IEmailService emailService,
                                       IAppInfo appInfo)
        {
            _pageService = pageService;
            _affiliateSessionService = affiliateSessionService;
            _dialerService = dialerService;
            _map = map;
            _credentialWidget = credentialWidget;
            _appInfo = appInfo;
            // The menu groups depend on the app version reported at construction time.
            NavigationGroups = masterItems.GetItems(_appInfo.GetAppVersion());
            // Appearing only re-reads session data, so the header shows whoever is currently
            // logged in.
            OnAppearingCommand = new Command(vm => OnAppearing());
            TappedItemCommand = new Command<MenuRow>(async (vm) => await LaunchItemView(vm));
        }

        private void OnAppearing()
        {
            SetUserInfoFromSession();
        }

        /// <summary>
        /// Rows whose id is not a MasterMenuItem fall through and do nothing. A MasterMenuItem
        /// value with no case below does nothing as well.
        /// </summary>
        private async Task LaunchItemView(MenuRow item)
        {
            switch (item.Id)
            {
                case MasterMenuItem menuItem:
                    switch (menuItem)
                    {
                        // The order matters: the session is cleared first, so that the widget
                        // restart and the exit from the main menu run against a logged-out
                        // session.
                        case MasterMenuItem.Logout:
                            LogOutUser();
                            UpdateCredentialWidget();
                            await ExitMainMenu();
                            break;
                        case MasterMenuItem.Privacy:
                            await LaunchPrivacyView();
                            break;
                        case MasterMenuItem.About:
                            await LaunchAboutView();
                            break;
                        case MasterMenuItem.Address:
                            ShowHeadquartersInMap();
                            break;
                        case MasterMenuItem.Phone:
                            CallHeadquarters();
                            break;
                        case MasterMenuItem.Mode:
                            SwitchMode();
                            break;
                        case MasterMenuItem.ChangePasword:
                            await LaunchChangePasswordView();
                            break;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Reads everything from the session each time. A null or empty image string falls back to
        /// the bundled default picture; any other string is decoded into an image.
        /// </summary>
        private void SetUserInfoFromSession()
        {
            SetAffiliateNumberFromSession();
            SetUsernameFromSession();
            SetMedicalUnit();
            var base64Data = GetImageDataFromSession();

            if (IsImageDataValid(base64Data))
            {
                SetCustomUserImage(base64Data);
            }
            else
            {
                SetDefaultUserImage();
            }
        }

        private string GetImageDataFromSession() => _affiliateSessionService.GetImageData();

        /// <summary>
        /// Only null or empty counts as invalid; any other text is handed to the decoder as is.
        /// </summary>
        private bool IsImageDataValid(string imageData) => !string.IsNullOrEmpty(imageData);

        private void SetMedicalUnit() => MedicalUnit = _affiliateSessionService.GetMedicalUnitName();

        private void SetDefaultUserImage()
        {
            ImageName = "ic_default_user.png";
            // The file name is assigned straight to the ImageSource property through
            // Xamarin.Forms' implicit string-to-image conversion.
            Image = ImageName;
        }

        private void SetCustomUserImage(string imageData)
        {
            // The file name is cleared so that bindings on ImageName do not keep showing the
            // default picture's name next to the decoded photo.
            ImageName = null;
            Image = imageData.FromCodedStringToImageSource();
        }

        private async Task ExitMainMenu() => await _pageService.ExitMainMenu();
        private async Task LaunchPrivacyView() => await _pageService.PushAsync(new PrivacyView());
        private async Task LaunchAboutView() => await _pageService.PushAsync(new AboutView());
        private async Task LaunchChangePasswordView() => await _pageService.PushAsync(new ChangePasswordView());
        private void ShowHeadquartersInMap() => _map.ShowPositionInMap(DrasanixCoordinateX, DrasanixCoordinateY, "Oficinas Centrales");
        private void CallHeadquarters() => _dialerService.Open("5550100100");
        private void SetAffiliateNumberFromSession() => AffiliateNumber = _affiliateSessionService.GetAffiliationNumber();

        private void SwitchMode()
        {
            // This is an exact type check: only a LightTheme instance switches to dark. Null
            // resources or any other dictionary type switch to LightTheme.
            if (Application.Current.Resources?.GetType() == typeof(LightTheme))
            {
                Application.Current.Resources = new DarkTheme();
            }
            else
            {
                Application.Current.Resources = new LightTheme();
            }
        }

        private void SetUsernameFromSession() => Username = _affiliateSessionService.GetName();
        private void LogOutUser() => _affiliateSessionService.LogOut();
        private void UpdateCredentialWidget() => _credentialWidget.RestartWidget();
    }
}
