/*
 * Runs the login screen: it holds the typed affiliate number and password, validates them, and on
 * success hands the session to the session service before opening the main menu. OnLoginClicked
 * checks the inputs, and LoginUser calls the login service; a successful response goes to
 * OnLoginSucess, which saves the session, stores family members offline, registers the push token
 * and restarts the widget, in that order. The offline affiliate table is shared between the
 * constructor, which empties it, and GetFamily, which refills it. OnAppearing restores the
 * remembered credentials, and the other commands push the account pages or toggle the theme.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.AppInfo;
using LanmeRix.Services.Connectivity;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using LanmeRix.Services.Widget;
using LanmeRix.Themes;
using LanmeRix.Views.Authentication;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.Authentication
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly INavigationService _pageService;
        private readonly ISessionService _sessionService;
        private readonly ILoginService _loginService;
        private readonly IFirebaseTokenService _firebaseService;
        private readonly IWidgetService _widgetService;
        private readonly ILoadingService _loadingService;
        private readonly IConnectivityService _connectivityService;
        private readonly IAppointmentsService _appointmentsService;

        public ICommand LoginCommand { get; }
        public ICommand OnAppearingCommand { get; }
        public ICommand RememberCredentialsCommand { get; }
        public ICommand ForgotPasswordCommand { get; }
        public ICommand CreateAccountCommand { get; }
        public ICommand ReactivateAccountCommand { get; }
        public ICommand RequestActivationCommand { get; }
        public ICommand SwitchModeCommand { get; }

        /// <summary>
        /// Table of family members cached for offline use; it is wiped in the constructor and
        /// refilled by GetFamily after each successful login.
        /// </summary>
        public ITableHelper<OfflineAffiliate> _offilineAffiliate = new TableHelper<OfflineAffiliate>();

        private string _affiliateNumber;
        public string AffiliateNumber
        { 
            get => _affiliateNumber;
            set => SetValue(ref _affiliateNumber, value);
        }

        private string _password;
        public string Password
        {
            get => _password;
            set => SetValue(ref _password, value);
        }

        private bool _rememberCredentials;
        public bool RememberCredentials 
        {
            get => _rememberCredentials;
            set => SetValue(ref _rememberCredentials, value);
        }

        private string _errorText;
        public string ErrorText
        {
            get => _errorText;
            set => SetValue(ref _errorText, value);
        }

        private string _version;
        public string Version
        {
            get => _version;
            set => SetValue(ref _version, value);
        }

        /// <summary>
        /// Bound to the screen's inputs; it is false while a login attempt runs, so a second tap
        /// cannot start a parallel attempt.
        /// </summary>
        private bool _areViewsEnabled;
        public bool AreViewsEnabled
        {
            get => _areViewsEnabled;
            set => SetValue(ref _areViewsEnabled, value);
        }

        public LoginViewModel(
            INavigationService pageService,
            ISessionService sessionService,
            ILoginService loginService,
            IFirebaseTokenService firebaseService,
            IWidgetService widgetService,
            ILoadingService loadingService,
            IConnectivityService connectivityService,
            IAppointmentsService appointmentsService,
            IAppInfo appInfoService)
        {
            _pageService = pageService;
            _sessionService = sessionService;
            _loginService = loginService;
            _firebaseService = firebaseService;
            _widgetService = widgetService;
            _loadingService = loadingService;
            _connectivityService = connectivityService;
            _appointmentsService = appointmentsService;
            // The async lambda makes the command fire-and-forget, so the command returns before
            // the login finishes; AreViewsEnabled is what blocks repeated taps.
            LoginCommand = new Command(async vm => await OnLoginClicked());
            OnAppearingCommand = new Command(vm => OnAppearing());
            // Command<bool> expects a bool parameter from the binding, and the choice is written
            // to the session at once rather than at login.
            RememberCredentialsCommand = new Command<bool>(OnRememberCredentials);
            ForgotPasswordCommand = new Command(vm => OnForgotPassword());
            CreateAccountCommand = new Command(vm => OnCreateAccountTapped());
            RequestActivationCommand = new Command(vm => OnRequestActivationTapped());
            ReactivateAccountCommand = new Command(vm => OnReactivateAccountTapped());
            SwitchModeCommand = new Command(vm => OnSwitchModeClicked());

            // Each new instance clears every cached family member, so stale rows from an earlier
            // session are gone before anyone logs in here.
            _offilineAffiliate.DeleteAllItems();
            Version = appInfoService.GetAppVersion();
            AreViewsEnabled = true;
        }

        private void OnReactivateAccountTapped()
        {
            _pageService.PushAsync(new ReactivateAccountView());
        }

        private void OnRequestActivationTapped()
        {
            _pageService.PushAsync(new RequestActivationView());
        }

        private void OnForgotPassword()
        {
            _pageService.PushAsync(new RecoverPasswordView());
        }

        private void OnCreateAccountTapped()
        {
            _pageService.PushAsync(new SignupView());
        }

        private void OnRememberCredentials(bool remember) 
        {
            _sessionService.SetRememberCredentials(remember);
        }

        private void OnAppearing() 
        {
            SetValuesFromSession();
        }

        private void OnSwitchModeClicked()
        {
            SwitchMode();
        }

        /// <summary>
        /// Checks run in a fixed order and only the first failure is reported. For example, with
        /// both fields empty only the affiliate number message appears, and the connectivity check
        /// is reached only when both fields are filled.
        /// </summary>
        private async Task OnLoginClicked()
        {
            AreViewsEnabled = false;
            if (!IsStringEntryValid(AffiliateNumber))
            {
                ShowEmptyAffiliationNumberError();
            }
            else if (!IsStringEntryValid(Password))
            {
                ShowEmptyPasswordError();
            }
            else if (!HasInternetConnection())
            {
                ShowNoInternetError();
            }
            else
            {
                // Clears any earlier message before the request so a stale error is not left on
                // screen beside the loading indicator.
                ShowNoError();
                _loadingService.Show("Autenticando...");
                await LoginUser();
                _loadingService.Hide();
            }
            AreViewsEnabled = true;
        }

        /// <summary>
        /// An error response only sets ErrorText from the server message; nothing is saved and no
        /// navigation happens, so the user stays on this page.
        /// </summary>
        private async Task LoginUser()
        {
            var response = await _loginService.LoginAffiliatedUser(GetLoginParams());
            if (response.Error)
            {
                ShowLoginError(response.Mensaje);
            }
            else
            {
                await OnLoginSucess(response);
            }
        }

        /// <summary>
        /// Order matters here: the session values are stored first because the token parameters are
        /// read back from the session service rather than from this view model, and the main menu
        /// opens last, after the offline data and token registration have finished.
        /// </summary>
        private async Task OnLoginSucess(AffiliateSession affiliateSession) 
        {
            SaveLoginSession(affiliateSession);
            UpdateCredentialInfo(affiliateSession);
            // Uses the number typed on this screen, which is also what GetFamily parses as the
            // insured holder's number.
            var affiliateParams = new AffiliateParams()
            {
                NumAfiliacion = AffiliateNumber
            };
            await GetFamily(affiliateParams);
            await SendFirebaseTokenToServer();
            RestartCredentialWidget();
            await LaunchMainMenu();
        }

        /// <summary>
        /// With no stored token, null or empty, the server call is skipped and the login still
        /// completes.
        /// </summary>
        private async Task SendFirebaseTokenToServer()
        {
            var firebaseToken = _sessionService.GetFirebaseToken();
            if (IsStringEntryValid(firebaseToken))
            {
                await _firebaseService.SaveOrUpdateToken(GetFirebaseTokenParams());
            }
        }

        private LoginUserParams GetLoginParams() 
        {
            return new LoginUserParams()
            {
                NumAfiliacion = AffiliateNumber,
                Password = Password
            };
        }

        /// <summary>
        /// Affiliation number and name come from the session service, so they reflect what
        /// SaveLoginSession and UpdateCredentialInfo passed in during this login.
        /// </summary>
        private FirebaseTokenParams GetFirebaseTokenParams()
        {
            return new FirebaseTokenParams()
            {
                NumAfiliacion = _sessionService.GetAffiliationNumber(),
                Token = _sessionService.GetFirebaseToken(),
                Nombre = _sessionService.GetName(),
            };
        }

        private void RestartCredentialWidget()
        {
            _widgetService.RestartWidget();
        }

        /// <summary>
        /// The remember flag is read first; only when it is true are both fields overwritten,
        /// otherwise whatever the user already typed stays in place.
        /// </summary>
        private void SetValuesFromSession()
        {
            SetRememberCredentialsFromSession();
            if (RememberCredentials)
            {
                SetAffiliateNumberFromSession();
                SetPasswordFromSession();
            }
        }

        private void SetRememberCredentialsFromSession()
        {
            RememberCredentials = _sessionService.GetRememberCredentials();
        }

        private void SetAffiliateNumberFromSession()
        {
            AffiliateNumber = _sessionService.GetAffiliationNumber();
        }

        private void SetPasswordFromSession()
        {
            Password = _sessionService.GetPassword();
        }

        /// <summary>
        /// Only null and empty count as missing; whitespace such as a single space passes and is
        /// sent as is.
        /// </summary>
        private bool IsStringEntryValid(string entry)
        {
            return !string.IsNullOrEmpty(entry);
        }

        private bool HasInternetConnection()
        {
            return _connectivityService.HasInternetConnection();
        }

        private void SaveLoginSession(AffiliateSession session)
        {
            _sessionService.SaveLoginSession(AffiliateNumber, Password, session);
        }

        private void UpdateCredentialInfo(AffiliateSession affiliateSession)
        {
            _sessionService.UpdateCredentialInfo(affiliateSession.NombreCompleto, AffiliateNumber, affiliateSession.ImagenAfiliado);
        }

        /// <summary>
        /// Fetches the holder's family members and upserts each valid one into the offline table,
        /// tagging every row with the holder's number in Asegurado.
        /// </summary>
        private async Task GetFamily(AffiliateParams affiliateParams)
        {
            OfflineAffiliate offlineAffiliate = null;
            var afiliados = await _appointmentsService.GetFamilyAffiliates(affiliateParams);
            // Snapshot of the stored rows taken once before the loop; rows saved inside the loop
            // are not in it, so later lookups in the same pass do not see them.
            var saveAfiliados = _offilineAffiliate.GetItems();
            // The affiliate number must parse as an int; Int32.Parse throws for text that is not a
            // whole number or exceeds the int range.
            var numAfiliacion = Int32.Parse(affiliateParams.NumAfiliacion);
            // An empty list leaves the table as it is, which after the constructor's wipe means no
            // offline family data.
            if (afiliados.Count > 0)
            {
                foreach (var afiliado in afiliados)
                {
                    // Only entries whose message is "OK" and whose error flag is false are stored;
                    // the rest are skipped without a message.
                    if (afiliado.Mensaje == "OK" && !afiliado.Error)
                    {
                        OfflineAffiliate item = new OfflineAffiliate
                        {
                            Edad = afiliado.Edad,
                            Grupo = afiliado.Grupo,
                            ImagenAfiliado = afiliado.ImagenAfiliado,
                            NecesitaConfirmarContacto = afiliado.NecesitaConfirmarContacto,
                            NombrePaciente = afiliado.NombrePaciente,
                            NumAfiliacion = (int)afiliado.NumAfiliacion,
                            IdUnidadMedica = afiliado.IdUnidadMedica,
                            Sexo = afiliado.Sexo,
                            Asegurado = numAfiliacion
                        };

                        // Matches on affiliation number: a new number inserts the row, and an
                        // existing one has its stored row replaced by the fresh values.
                        if ((offlineAffiliate = saveAfiliados.FirstOrDefault(x => x.NumAfiliacion == afiliado.NumAfiliacion)) == null)
                        {
                            _offilineAffiliate.SaveItem(item);
                        }
                        else
                        {
                            _offilineAffiliate.UpdateItem(offlineAffiliate, item);
                        }
                    }
                }
            }
        }

        private void SwitchMode()
        {
            // The comparison is on the exact type, so a null resource dictionary or any other type
            // falls to the else branch and switches to the light theme.
            if(Application.Current.Resources?.GetType() == typeof(LightTheme))
            {
                Application.Current.Resources = new DarkTheme();
            }
            else
            {
                Application.Current.Resources = new LightTheme();
            }
        }

        /// <summary>
        /// Called only after every login step above has finished, so the menu opens with the
        /// session and offline data already in place.
        /// </summary>
        private async Task LaunchMainMenu()
        {
            await _pageService.EnterMainMenu();
        }

        private void ShowLoginError(string error)
        {
            ErrorText = error;
        }

        private void ShowEmptyAffiliationNumberError()
        {
            ErrorText = "Debes de ingresar tu número de afiliación";
        }

        private void ShowEmptyPasswordError()
        {
            ErrorText = "Debes de ingresar tu contraseña";
        }

        private void ShowNoInternetError()
        {
            ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";
        }

        private void ShowNoError()
        {
            // An empty string rather than null, matching what the validation above treats as no
            // text.
            ErrorText = "";
        }
    }
}
