/*
 * Drives the form that asks the server to resend the activation mail. OnRequestClicked disables
 * the views, validates the email format and checks connectivity. It then calls
 * RequestActivationMail while a loading indicator is shown. Each early return re-enables the views
 * itself, since there is no shared exit point. An error response goes to ErrorText and success to
 * an alert, with the page left open; LoginCommand pushes LoginView.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using Xamarin.Forms;
using LanmeRix.Views.Authentication;
using LanmeRix.ViewModels;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Connectivity;
using LanmeRix.ExtensionMethods;

namespace LanmeRix.ViewModels.Authentication
{
    public class RequestActivationViewModel : BaseViewModel
    {
        private INavigationService _pageService;
        private IConnectivityService _connectivityService;
        private ILoadingService _loadingService;
        private ILoginService _loginService;

        private string _Email;   
        private bool _areViewsEnabled;
        private string _errorText;

        public ICommand LoginCommand { get; }
        public ICommand RequestCommand { get; }

        public string Email
        {
            get => _Email;
            set => SetValue(ref _Email, value);
        }

        public bool AreViewsEnabled
        {
            get => _areViewsEnabled;
            set => SetValue(ref _areViewsEnabled, value);
        }

        public string ErrorText
        {
            get => _errorText;
            set => SetValue(ref _errorText, value);
        }

        public RequestActivationViewModel(INavigationService pageService,
                                          IConnectivityService connectivityService,
                                          ILoadingService loadingService,
                                          ILoginService loginService)
        {
            _pageService = pageService;
            _connectivityService = connectivityService;
            _loadingService = loadingService;
            _loginService = loginService;

            LoginCommand = new Command(async (vm) => await GoToLoginPage());
            RequestCommand = new Command(async (vm) => await OnRequestClicked());

            AreViewsEnabled = true;
        }

        private async Task GoToLoginPage() =>
            await _pageService.PushAsync(new LoginView());

        private async Task OnRequestClicked()
        {
            AreViewsEnabled = false;

            // IsDataValid has already written ErrorText when it returns false, so this branch only
            // restores the views.
            if (!IsDataValid())
            {
                AreViewsEnabled = true;
                return;
            }

            if (!HasInternetConnection())
            {
                AreViewsEnabled = true;
                ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";
                return;
            }

            // Clears an earlier message once both checks have passed.
            ErrorText = "";

            _loadingService.Show("Solicitando reeenvio...");
            // Email is sent as typed. It is only lowercased inside the format test.
            var response = await _loginService.RequestActivationMail(new RequestActivationParams { Correo = Email });
            _loadingService.Hide();

            // Views are re-enabled as soon as the response arrives, before the alert is awaited.
            AreViewsEnabled = true;

            if (response.Error)
            {
                ErrorText = response.Mensaje;
            }
            else
            {
                await _pageService.DisplayAlert("Solictud de Reenvio de Activacion", response.Mensaje, "OK");
            }
        }

        private bool HasInternetConnection() =>
            _connectivityService.HasInternetConnection();

        /// <summary>
        /// Only the format is checked. A null or empty Email skips the check and returns true, so
        /// the request then goes out with that value.
        /// </summary>
        private bool IsDataValid()
        {
            if (IsStringEntryValid(Email))
            {
                if (!IsEmailValid(Email))
                {
                    ErrorText = "El correo electronico no tiene el formato correcto.";
                    return false;
                }
            }
            return true;
        }

        private bool IsStringEntryValid(string entry) =>
            !string.IsNullOrEmpty(entry);

        private bool IsEmailValid(string email) =>
            email.ToLower().IsEmail();
    }
}
