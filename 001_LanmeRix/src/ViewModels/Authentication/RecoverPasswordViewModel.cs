/*
 * Drives the password recovery form. OnRecoverPasswordTapped first runs IsDataValid; on failure it
 * returns with ErrorText set and without touching AreViewsEnabled. When the data is valid it
 * disables the views, clears the error and awaits RecoverPassword. RecoverPassword wraps the login
 * service call in a loading indicator and sends the request that GetParameters builds. An error
 * response lands in ErrorText; success shows an alert naming the address the server returned and
 * then pushes LoginView. The user must give the affiliation number plus at least one of serial
 * number or email.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Services.Connectivity;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Models.NetworkRequests;
using Xamarin.Forms;
using LanmeRix.Views.Authentication;
using LanmeRix.ExtensionMethods;

namespace LanmeRix.ViewModels.Authentication
{
    public class RecoverPasswordViewModel : BaseViewModel
    {
        private readonly INavigationService _pageService;
        private readonly ILoginService _loginService;
        private readonly ILoadingService _loadingService;
        private readonly IConnectivityService _connectivityService;

        private string _NumAfiliacion, _SerialNumber, _Email, _errorText;
        /// <summary>
        /// Holds the value bound to SelectedOption, which the constructor starts at -1.
        /// </summary>
        private int _SelectedOption;

        private bool _areViewsEnabled;

        public ICommand LoginCommand { get; }
        public ICommand RecoverPasswordCommand { get; }

        public string NumAfiliacion
        {
            get => _NumAfiliacion;
            set => SetValue(ref _NumAfiliacion, value);
        }

        public string SerialNumber
        {
            get => _SerialNumber;
            set => SetValue(ref _SerialNumber, value);
        }

        public string Email
        {
            get => _Email;
            set => SetValue(ref _Email, value);
        }

        public int SelectedOption
        {
            get => _SelectedOption;
            set => SetValue(ref _SelectedOption, value);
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

        public RecoverPasswordViewModel(INavigationService pageService,
                                        ILoginService loginService,
                                        ILoadingService loadingService,
                                        IConnectivityService connectivityService)
        {
            _pageService = pageService;
            _loginService = loginService;
            _loadingService = loadingService;
            _connectivityService = connectivityService;

            LoginCommand = new Command(async (vm) => await OnLoginTapped());
            RecoverPasswordCommand = new Command(async (vm) => await OnRecoverPasswordTapped());

            SelectedOption = -1;

            AreViewsEnabled = true;
        }

        private async Task OnLoginTapped() =>
            await LaunchLoginView();

        private async Task OnRecoverPasswordTapped()
        {
            // Validation runs before the views are disabled, so a failed check returns without any
            // AreViewsEnabled change.
            if (!IsDataValid())
                return;

            AreViewsEnabled = false;
            ShowNoError();

            await RecoverPassword();

            AreViewsEnabled = true;
        }

        private bool IsDataValid()
        {
            if (!IsStringEntryValid(NumAfiliacion))
            {
                ShowEmptyNumAfiliacionError();
                return false;
            }

            // Either field alone is enough. Serial "123" with no email passes, and an email with
            // no serial passes, but both empty fails.
            if (!IsStringEntryValid(SerialNumber) && !IsStringEntryValid(Email))
            {
                ShowEmptyOption();
                return false;
            }

            // Email format is checked only when an email was entered, since it is optional when a
            // serial is given.
            if (IsStringEntryValid(Email))
            {
                if (!IsEmailValid(Email))
                {
                    ShowNoValidEmailError();
                    return false;
                }
            }

            // Connectivity is the last check, after all field rules pass.
            if (!HasInternetConnection())
            {
                ShowNoInternetError();
                return false;
            }

            return true;
        }

        private async Task RecoverPassword()
        {
            // The loading indicator is shown only for the duration of the service call and hidden
            // before the response is inspected.
            _loadingService.Show("Recuperando contraseña...");

            var response = await _loginService.RecoverPassword(GetParameters());

            _loadingService.Hide();

            if (response.Error)
            {
                ShowRecoverPasswordError(response.Mensaje);
            }
            else
            {
                // The alert names the Correo the server returned, not the Email typed, which may
                // be empty when only the serial was given.
                await OnRecoverPasswordSuccess(response.Correo);
            }
        }

        private RecoverPasswordParams GetParameters()
        {
            // Starts at 0, so an empty serial entry is also sent as 0.
            long serial = 0;
            if (IsStringEntryValid(SerialNumber))
            {
                // A non-numeric or too-long serial (beyond long range) leaves 0 too, so the server
                // answers as for no serial.
                long.TryParse(SerialNumber, out serial);
            }

            // Correo is sent exactly as entered and may be null or empty when only the serial was
            // supplied.
            return new RecoverPasswordParams
            {
                NumAfiliacion = NumAfiliacion,
                NumSerie = serial,
                Correo = Email

            };
        }

        private async Task OnRecoverPasswordSuccess(string Correo)
        {
            await _pageService.DisplayAlert("Contraseña Actualizada",
                                            "La contraseña ha sido actualizada exitosamente. \n\nFue enviado al siguiente correo electrónico:  " + Correo + ". \n\n Un mensaje con título \"Recuperación de Contraseña\". Si no lo encuentras en la bandeja de entrada verifica el spam.",
                                            "OK");
            // Navigation to the login page waits until the alert is dismissed.
            await LaunchLoginView();
        }

        private async Task LaunchLoginView() =>
            await _pageService.PushAsync(new LoginView());

        private bool IsStringEntryValid(string entry) =>
           !string.IsNullOrEmpty(entry);

        private bool HasInternetConnection() =>
            _connectivityService.HasInternetConnection();

        private void ShowRecoverPasswordError(string error) =>
            ErrorText = error;

        private void ShowEmptyNumAfiliacionError() =>
            ErrorText = "Debes de ingresar tu número de afiliación";

        private void ShowEmptySerialNumber() =>
            ErrorText = "Desbes de ingresar tu número de serie";

        private void ShowEmptyEmail() =>
            ErrorText = "Desbes de ingresar tu correo";

        private void ShowNoInternetError() =>
            ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";

        private void ShowEmptyOption() =>
            ErrorText = "Debes ingresar el Número de Serie  y/o  Correo electrónico";

        private void ShowNoValidEmailError() =>
            ErrorText = "Ingresa un correo electrónico válido";

        private void ShowNoError() =>
            ErrorText = "";

        /// <summary>
        /// Only called after an emptiness check, so email is non-null here.
        /// </summary>
        private bool IsEmailValid(string email) =>
           email.ToLower().IsEmail();
    }
}
