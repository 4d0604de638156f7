/*
 * Checks a change-password form locally and then sends it to the login service.
 * OnChangePasswordClick first checks the three entries and the confirmation match, then checks
 * connectivity. It disables the views and shows a loading dialog around the request. Any error
 * from the server goes into ErrorText. On success it shows an alert and returns to the main menu.
 * Only the first failing check sets ErrorText, so the user sees one message at a time.
 */
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Services.Connectivity;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        private readonly ILoginService _loginService;
        private readonly ISessionService _sessionService;
        private readonly ILoadingService _loadingService;
        private readonly IConnectivityService _connectivityService;
        private readonly INavigationService _pageService;

        private string _PasswordAnterior;
        private string _PasswordNuevo;
        private string _ConfPasswordNuevo;
        private string _ErrorText;
        /// <summary>
        /// Starts true so the form is usable before any request; it is false only while
        /// ChangePassword is awaited.
        /// </summary>
        private bool _areViewsEnabled = true;

        public ICommand ChangePasswordCommand { get; }

        public string PasswordAnterior
        {
            get => _PasswordAnterior;
            set
            {
                SetValue(ref _PasswordAnterior, value);
            }
        }
        public string PasswordNuevo
        {
            get => _PasswordNuevo;
            set
            {
                SetValue(ref _PasswordNuevo, value);
            }
        }
        public string ConfPasswordNuevo
        {
            get => _ConfPasswordNuevo;
            set
            {
                SetValue(ref _ConfPasswordNuevo, value);
            }
        }
        public string ErrorText
        {
            get => _ErrorText;
            set
            {
                SetValue(ref _ErrorText, value);
            }
        }

        public bool AreViewsEnabled
        {
            get => _areViewsEnabled;
            set => SetValue(ref _areViewsEnabled, value);
        }

        public ChangePasswordViewModel(ILoginService loginService, ISessionService sessionService, ILoadingService loadingService, IConnectivityService connectivityService, INavigationService pageService)
        {
            _loginService = loginService;
            _sessionService = sessionService;
            _loadingService = loadingService;
            _connectivityService = connectivityService;
            _pageService = pageService;

            ChangePasswordCommand = new Command(async(vm) => await OnChangePasswordClick());
        }

        /// <summary>
        /// The checks run in a fixed order and each returns early. For example, with an empty
        /// current password and mismatched new passwords, only "Falta Contraseña Actual" is shown.
        /// </summary>
        private async Task OnChangePasswordClick()
        {
            if (!IsStringEntryValid(PasswordAnterior))
            {
                ErrorText = "Falta Contraseña Actual";
                return;
            }
            if (!IsStringEntryValid(PasswordNuevo))
            {
                ErrorText = "Falta Contraseña Nueva";
                return;
            }
            if (!IsStringEntryValid(ConfPasswordNuevo))
            {
                ErrorText = "Falta Confirmación de Contraseña Nueva";
                return;
            }
            // C# string != is an ordinal, case-sensitive comparison, so "Abc" and "abc" count as
            // different.
            if (PasswordNuevo != ConfPasswordNuevo)
            {
                ErrorText = "La contraseña nueva y su confirmación no son iguales";
                return;
            }
            // Connectivity is checked only after the local checks pass, so an incomplete form
            // never triggers the check.
            if (!HasInternetConnection())
            {
                ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";
                return;
            }

            // Clears any earlier message before the request, so a stale error is not left on
            // screen next to the loading dialog.
            ErrorText = "";
            AreViewsEnabled = false;
            _loadingService.Show("Aplicando Cambios...");
            var response = await _loginService.ChangePassword(GetParameters());
            _loadingService.Hide();
            AreViewsEnabled = true;

            // A failed change keeps the user on this page with the server's message. Views are
            // already re-enabled, so the form can be resubmitted.
            if (response.Error)
            {
                ErrorText = response.Mensaje;
                return;
            }

            await _pageService.DisplayAlert("Cambio de Contraseña", response.Mensaje, "OK");
            await _pageService.EnterMainMenu();
        }

        private bool HasInternetConnection() {
            return _connectivityService.HasInternetConnection();
        }

        /// <summary>
        /// Only null and "" fail; a value made only of spaces counts as filled in.
        /// </summary>
        private bool IsStringEntryValid(string entry) 
        {
            return !string.IsNullOrEmpty(entry);
        }

        /// <summary>
        /// The new password is sent as PasswordActual and the previous one as PasswordAnterior. The
        /// affiliation number comes from the current session.
        /// </summary>
        private ChangePasswordParams GetParameters()
        {
            return new ChangePasswordParams()
            {
                NumAfiliacion = _sessionService.GetAffiliationNumber(),
                PasswordActual = PasswordNuevo,
                PasswordAnterior = PasswordAnterior
            };
        }
    }
}
