/*
 * Collects a feedback message from the user and submits it. On construction it starts loading the
 * message types and prefills the email from the session. Sending disables the views and shows a
 * loading indicator. It then checks, in order, the type, message, email, phone and internet
 * connection, and stops at the first failure with a message in ErrorText. A valid form is posted
 * with the session's affiliation number and the session name split into first name and surnames.
 * On success the app returns to the main menu and shows an alert carrying the returned folio.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Session;
using LanmeRix.Services.Connectivity;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Opinions;
using LanmeRix.Services.Navigation;

namespace LanmeRix.ViewModels.MainMenu
{
    public class FeedbackViewModel : BaseViewModel
    {
        #region Fields

        IList<TypeMessage> _typesMessage;
        TypeMessage _typeMessage;

        int _folio;
        string _message;
        string _email;
        string _phone;
        string _errorText;

        bool _areViewsEnabled;

        readonly ILoadingService _loadingService;
        readonly ISessionService _sessionService;
        readonly IConnectivityService _connectivityService;
        readonly IOpinionsService _opinionsService;
        readonly INavigationService _pageService;

        #endregion

        #region Public properties

        public ICommand SendFeedbackCommand { get; }

        public IList<TypeMessage> TypesMessage
        {
            get { return _typesMessage; }
            set { SetValue(ref _typesMessage, value); }
        }

        public TypeMessage TypeMessage
        {
            get { return _typeMessage; }
            set { SetValue(ref _typeMessage, value); }
        }

        public int Folio
        {
            get { return _folio; }
            set { SetValue(ref _folio, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetValue(ref _message, value); }
        }

        public string Email
        {
            get { return _email; }
            set { SetValue(ref _email, value); }
        }

        public string Phone
        {
            get { return _phone; }
            set { SetValue(ref _phone, value); }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { SetValue(ref _errorText, value); }
        }

        public bool AreViewsEnabled
        {
            get { return _areViewsEnabled; }
            set { SetValue(ref _areViewsEnabled, value); }
        }

        #endregion

        #region Constructor

        public FeedbackViewModel(ILoadingService loadingService,
                                 IConnectivityService connectivityService,
                                 IOpinionsService opinionsService,
                                 ISessionService sessionService,
                                 INavigationService pageService)
        {
            _loadingService = loadingService;
            _connectivityService = connectivityService;
            _opinionsService = opinionsService;
            _sessionService = sessionService;
            _pageService = pageService;

            SendFeedbackCommand = new Command(async (vm) => await SendFeedback());

            // The type list is requested without awaiting, so the constructor finishes before
            // TypesMessage holds anything. The list is assigned once the service replies.
            GetTypesMessage();

            Email = _sessionService.GetEmail();
            AreViewsEnabled = true;
        }
        #endregion

        #region Private methods

        void GetTypesMessage()
        {
            GetTypes();
        }

        async Task GetTypes()
        {
            TypesMessage = await _opinionsService.GetTypeMessage(new BaseParams());
        }

        async Task SendFeedback()
        {
            // The form stays disabled and the indicator stays visible through both validation and
            // the network call. Both are restored at the end, whichever branch ran.
            AreViewsEnabled = false;
            _loadingService.Show("Loading");

            if (!IsSelectedMessageType())
            {
                ShowEmptyMessageTypeError();
            }
            else if (!IsStringEntryValid(Message))
            {
                ShowEmptyMessageError();
            }
            else if (!IsStringEntryValid(Email))
            {
                ShowEmptyEmailError();
            }
            else if (!IsStringEntryValid(Phone))
            {
                ShowEmptyPhoneError();
            }
            else if (!HasInternetConnection())
            {
                ShowNoInternetError();
            }
            else
            {
                ShowNoError();

                await SendFeedbackToSave();
            }

            AreViewsEnabled = true;
            _loadingService.Hide();
        }

        async Task SendFeedbackToSave()
        {
            var response = await _opinionsService.SendFeedback(GetParameters());

            // A server-side error puts the server's own text in ErrorText and keeps the user on
            // the form.
            if (response.Error)
            {
                ShowError(response.Mensaje);
            }
            else
            {
                // Folio is stored before navigating so that the alert shown after returning to the
                // main menu can read it. For example, a folio of 123 gives the title "Mensaje
                // Recibido, Folio #123".
                Folio = response.FOLIO;
                await _pageService.EnterMainMenu();
                await DisplaySuccessAlert();
            }
        }

        async Task DisplaySuccessAlert()
        {
            var message = "Gracias por contactar a DRASANIX. \n\n" +
                          "Su mensaje ha sido recibido y será revisado por nuestro personal dentro de las 24 horas hábiles posteriores a esta recepción.\n" +
                          "Nuestro horario de atención es de 8:00 a.m. a 3:00 p.m. de Lunes a Viernes.";

            await _pageService.DisplayAlert($"Mensaje Recibido, Folio #{Folio}", message, "OK");
        }

        FeedbackParams GetParameters()
        {
            // Separamos campos de texto de nombre completo.
            var nombre = "";
            var apellidos = "";
            var nombreSistema = _sessionService.GetName();
            // Splits on single spaces, so consecutive spaces produce empty words that still count
            // toward the word total.
            var palabras = nombreSistema.Split(' ');

            // Three words give one first name and two surnames; four words give two of each. Any
            // other count sends both as empty strings. For "A B C D" the name is "A B" and the
            // surnames "C D". "A  B C" with a double space splits into four parts, giving name "A
            // " and surnames "B C".
            switch (palabras.Length)
            {
                case 3:
                    nombre = palabras[0];
                    apellidos = palabras[1] + " " + palabras[2];
                    break;
                case 4:
                    nombre = palabras[0] + " " + palabras[1];
                    apellidos = palabras[2] + " " + palabras[3];
                    break;
            }

            // TypeMessage is non-null here because SendFeedback rejects a missing selection before
            // calling this. The email and phone go as typed, since only emptiness was checked.
            return new FeedbackParams()
            {
                NumAfiliacion = _sessionService.GetAffiliationNumber(),
                Nombre = nombre,
                Apellidos = apellidos,
                Correo = Email,
                Telefono = Phone,
                Mensaje = Message,
                TipoMensaje = TypeMessage.Key.ToString(),
                Sistema = 8
            };
        }
           
        bool IsSelectedMessageType() => TypeMessage != null;

        bool IsStringEntryValid(string entry) => !string.IsNullOrEmpty(entry);

        bool HasInternetConnection() => _connectivityService.HasInternetConnection();

        void ShowEmptyMessageError()
        {
            ErrorText = "Debes de ingresar el mensaje que recibiremos.";
        }

        void ShowEmptyMessageTypeError()
        {
            ErrorText = "Debes de ingresar el tipo de mensaje";
        }

        void ShowEmptyEmailError()
        {
            ErrorText = "Debes de ingresar un correo electrónico";
        }

        void ShowEmptyPhoneError()
        {
            ErrorText = "Debes de ingresar un número telefónico";
        }

        void ShowNoInternetError()
        {
            ErrorText = "No tienes conexión de internet. Verifica tu Wi-Fi o datos móviles y vuelve a intentar";
        }

        void ShowError(string mensaje)
        {
            ErrorText = mensaje;
        }

        void ShowNoError()
        {
            ErrorText = "";
        }

        #endregion
    }
}
