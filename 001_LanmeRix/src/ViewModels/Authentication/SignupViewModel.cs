/*
 * Drives user registration. OnRegisterTapped checks the entries in a fixed order, stopping at the
 * first failure with a message in ErrorText, then requires IsHuman and connectivity. RegisterUser
 * then sends the register service's RegisterAffiliateUser request, built by GetRegisterUserParams,
 * inside a loading indicator. Success shows the server's message in an activation alert and pushes
 * LoginView; failure puts the server's message into ErrorText. AreViewsEnabled is off from the
 * first check until the whole flow, including navigation, has finished.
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
    public class SignupViewModel : BaseViewModel
    {
        private readonly INavigationService _pageService;
        private readonly IRegisterService _registerService;
        private readonly ILoadingService _loadingService;
        private readonly IIpService _ipService;
        private readonly IConnectivityService _connectivityService;

        private string _affiliateNumber, _serialNumber, _phone, _email, _emailConfirmation, _errorText;
        private bool _isHuman, _isBackgroundTaskRunning, _areViewsEnabled;

        public ICommand LoginCommand { get; }
        public ICommand RegisterCommand { get; }

        public string AffiliateNumber
        {
            get => _affiliateNumber;
            set => SetValue(ref _affiliateNumber, value);
        }
       
        public string SerialNumber
        {
            get => _serialNumber;
            set => SetValue(ref _serialNumber, value);
        }
     
        public string Phone
        {
            get => _phone;
            set => SetValue(ref _phone, value);
        }
       
        public string Email
        {
            get => _email;
            set => SetValue(ref _email, value);
        }
    
        public string EmailConfirmation
        {
            get => _emailConfirmation;
            set => SetValue(ref _emailConfirmation, value);
        }

        /// <summary>
        /// Must be true before the registration request is sent; it is checked after all text
        /// fields.
        /// </summary>
        public bool IsHuman
        {
            get => _isHuman;
            set => SetValue(ref _isHuman, value);
        }

        public string ErrorText
        {
            get => _errorText;
            set => SetValue(ref _errorText, value);
        }

        public bool IsBackgroundTaskRunning
        {
            get => _isBackgroundTaskRunning;
            set => SetValue(ref _isBackgroundTaskRunning, value);
        }

        public bool AreViewsEnabled
        {
            get => _areViewsEnabled;
            set => SetValue(ref _areViewsEnabled, value);
        }

        public SignupViewModel(INavigationService pageService, IRegisterService registerService, ILoadingService loadingService, IIpService ipService, IConnectivityService connectivityService)
        {
            _pageService = pageService;
            _registerService = registerService;
            _loadingService = loadingService;
            _ipService = ipService;
            _connectivityService = connectivityService;

            LoginCommand = new Command(async (vm) => await GoToLoginPage());
            RegisterCommand = new Command(async (vm) => await OnRegisterTapped());

            AreViewsEnabled = true;
        }

        private async Task OnRegisterTapped()
        {
            // Disabled for the whole flow and restored once at the end, covering every validation
            // branch and the service call.
            AreViewsEnabled = false;

            if (!IsStringEntryValid(AffiliateNumber))
            {
                ShowEmptyAffiliationNumberError();
            }
            else if (!IsStringEntryValid(SerialNumber))
            {
                ShowEmptySerialNumberError();
            }
            else if (!IsStringEntryValid(Phone))
            {
                ShowEmptyPhoneError();
            }
            else if (!IsNumberValid(Phone))
            {
                ShowInvalidPhoneError();
            }
            else if (!IsStringEntryValid(Email))
            {
                ShowEmptyEmailError();
            }
            else if (!IsEmailValid(Email))
            {
                ShowNoValidEmailError();
            }
            else if (!IsStringEntryValid(EmailConfirmation))
            {
                ShowEmptyConfirmEmailError();
            }
            else if (!Email.Equals(EmailConfirmation, StringComparison.OrdinalIgnoreCase))
            {
                ShowDifferentEmailError();
            }
            else if (!IsHuman)
            {
                ShowNotHumanError();
            }
            else if (!HasInternetConnection())
            {
                ShowNoInternetError();
            }
            else
            {
                // Clears any earlier message before the request is sent.
                ShowNoError();
                await RegisterUser();
            }

            // Runs after RegisterUser returns, including after it has pushed LoginView on success.
            AreViewsEnabled = true;
        }

        private async Task RegisterUser()
        {
            _loadingService.Show("Registrando usuario...");

            // Parameters, including the IP address, are gathered at call time rather than when the
            // fields changed.
            var response = await _registerService.RegisterAffiliateUser(GetRegisterUserParams());

            _loadingService.Hide();

            if (response.Error)
            {
                ShowRegisterError(response.Mensaje);
            }
            else
            {
                // The activation alert is awaited first, so navigation happens only after the user
                // dismisses it.
                await ShowActivationAlert(response.Mensaje);
                await GoToLoginPage();
            }
        }

        /// <summary>
        /// Email is lowercased only here, for the request; affiliation number, serial and phone are
        /// sent exactly as entered.
        /// </summary>
        private RegisterUserParams GetRegisterUserParams() =>
            new RegisterUserParams
            {
                NumAfiliacion = AffiliateNumber,
                NumSerie = SerialNumber,
                Telefono = Phone,
                Email = Email.ToLower(),
                Ip = _ipService.GetIpAddress()
            };

        private async Task ShowActivationAlert(string activationMessage) =>
            await _pageService.DisplayAlert("Activar cuenta", activationMessage, "OK");

        private async Task GoToLoginPage() =>
            await _pageService.PushAsync(new LoginView());

        private bool IsStringEntryValid(string entry) =>
            !string.IsNullOrEmpty(entry);

        private bool IsEmailValid(string email) =>
           email.ToLower().IsEmail();

        /// <summary>
        /// The parsed value is discarded; only whether parsing succeeds matters.
        /// </summary>
        private bool IsNumberValid(string phone)
        {
            long phoneNumber = 0;
            return long.TryParse(phone, out phoneNumber);
        }

        private bool HasInternetConnection() =>
            _connectivityService.HasInternetConnection();

        private void ShowRegisterError(string error) =>
            ErrorText = error;

        private void ShowEmptyAffiliationNumberError() =>
            ErrorText = "Debes de ingresar tu número de afiliación";

        private void ShowEmptySerialNumberError() =>
            ErrorText = "Debes de ingresar el número de serie de tu credencial";

        private void ShowEmptyPhoneError() =>
            ErrorText = "Debes de ingresar tu número de teléfono";

        private void ShowInvalidPhoneError() =>
            ErrorText = "Debes de ingresar un número de teléfono válido";

        private void ShowEmptyEmailError() =>
            ErrorText = "Debes de ingresar tu correo electrónico";

        private void ShowNoValidEmailError() =>
            ErrorText = "Ingresa un correo electrónico válido";

        private void ShowEmptyConfirmEmailError() =>
            ErrorText = "Debes de confirmar tu correo electrónico";

        private void ShowDifferentEmailError() =>
            ErrorText = "Los correos no coinciden";

        private void ShowNotHumanError() =>
            ErrorText = "Debes de seleccionar la casilla";

        private void ShowNoInternetError() =>
            ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";

        private void ShowNoError() =>
            ErrorText = "";
    }
}
