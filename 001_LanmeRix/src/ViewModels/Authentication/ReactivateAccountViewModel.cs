/*
 * Drives the account reactivation form. OnReactivateAccountTapped checks the bound entries in a
 * fixed order and stops at the first failure, writing a message into ErrorText. Only when every
 * check passes does it call the login service's ReactivateAccount. AreViewsEnabled is off for the
 * whole check-and-call and back on at the end, whatever the outcome. A service error shows inline
 * through ErrorText, while success shows an alert and leaves the user on this page; LoginCommand
 * pushes a new LoginView.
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
using LanmeRix.Services.Connectivity;
using LanmeRix.ExtensionMethods;

namespace LanmeRix.ViewModels.Authentication
{
    public class ReactivateAccountViewModel : BaseViewModel
    {
        private readonly INavigationService _pageService;
        private readonly ILoginService _loginService;
        private readonly IConnectivityService _connectivityService;

        private string _affiliateNumber, _serialNumber, _email, _emailConfirmation, _errorText;
        private bool _areViewsEnabled;

        public ICommand LoginCommand { get; }
        public ICommand ReactivateCommand { get; }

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

        public string ErrorText
        {
            get => _errorText;
            set => SetValue(ref _errorText, value);
        }

        public bool AreViewsEnabled
        {
            get => _areViewsEnabled;
            set => SetValue(ref _areViewsEnabled, value);
        }

        public ReactivateAccountViewModel(INavigationService pageService, ILoginService loginService, IConnectivityService connectivityService)
        {
            _pageService = pageService;
            _loginService = loginService;
            _connectivityService = connectivityService;

            AreViewsEnabled = true;

            // The command parameter is ignored. Because Command takes an Action, the async lambda
            // becomes async void, so whoever executes the command does not await the returned
            // work.
            LoginCommand = new Command(async (vm) => await GoToLoginPage());
            ReactivateCommand = new Command(async (vm) => await OnReactivateAccountTapped());
            AreViewsEnabled = true;
        }

        private async Task OnReactivateAccountTapped()
        {
            // Views are disabled before validation starts, so even a failing check toggles them
            // off and then on again at the end of the method.
            AreViewsEnabled = false;
            if (!IsStringEntryValid(AffiliateNumber))
            {
                ShowEmptyAffiliationNumberError();
            }
            else if (!IsStringEntryValid(SerialNumber))
            {
                ShowEmptySerialNumberError();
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
            else if (!HasInternetConnection())
            {
                ShowNoInternetError();
            }
            else
            {
                // Clears a message left by an earlier attempt before the request is sent.
                ErrorText = "";
                
                // Email goes out as typed. It is only lowercased for the IsEmail test, not in the
                // request.
                var response = await _loginService.ReactivateAccount(new ReactivateAccountParams { NumAfiliacion = AffiliateNumber, Correo = Email, NumSerie = SerialNumber });

                if (response.Error)
                {
                    // The server's Mensaje is used as the inline error here and as the alert body
                    // on success.
                    ErrorText = response.Mensaje;
                }
                else
                {
                   // On success the form keeps its entries and no navigation follows the alert.
                   await _pageService.DisplayAlert("Reactivación de cuenta", response.Mensaje, "OK");
                }
            }
            AreViewsEnabled = true;
        }

        private bool IsStringEntryValid(string entry) =>
           !string.IsNullOrEmpty(entry);

        /// <summary>
        /// Only reached after IsStringEntryValid passed, so ToLower is never called on null.
        /// </summary>
        private bool IsEmailValid(string email) =>
           email.ToLower().IsEmail();

        private bool HasInternetConnection() =>
            _connectivityService.HasInternetConnection();

        private void ShowEmptyAffiliationNumberError() =>
            ErrorText = "Debes de ingresar tu número de afiliación";

        private void ShowEmptySerialNumberError() =>
            ErrorText = "Debes de ingresar el número de serie de tu credencial";

        private void ShowEmptyEmailError() =>
            ErrorText = "Debes de ingresar tu correo electrónico";

        private void ShowNoValidEmailError() =>
            ErrorText = "Ingresa un correo electrónico válido";

        private void ShowEmptyConfirmEmailError() =>
            ErrorText = "Debes de confirmar tu correo electrónico";

        private void ShowDifferentEmailError() =>
            ErrorText = "Los correos no coinciden";

        private void ShowNoInternetError() =>
            ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";

        private async Task GoToLoginPage() =>
          await _pageService.PushAsync(new LoginView());
    }
}
