/*
 * Shows and edits the contact person stored for an affiliate. When the page appears, the contact
 * is fetched with the affiliate's number and copied into editable name, phone and email fields
 * plus a last-update date. The update command validates the fields and then does one of three
 * things: it sends the edited contact, sends a bare confirmation when nothing changed but the
 * affiliate must confirm, or reports that nothing changed. Success broadcasts "contactConfirmed"
 * through MessagingCenter. Affiliate must be assigned before the page appears, because every
 * request builds its parameters from it.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.ExtensionMethods;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Message;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu
{
    public class ContactViewModel : BaseViewModel
    {
        #region Fields

        Affiliate _affiliate;
        Contact _contact;

        string _contactName;
        string _contactPhone;
        string _contactEmail;
        string _lastUpdate;
        string _errorText;
        string _buttonText;

        bool _noEmail;
        bool _areViewsEnabled;
        bool _isBackgroundTaskRunning;

        readonly IContactService _contactService;
        readonly ILoadingService _loadingService;
        readonly IMessageService _messageService;
        readonly INavigationService _pageService;

        #endregion

        #region Public properties

        /// <summary>
        /// Assigning the affiliate also picks the button label: "Confirmar" when the contact still
        /// needs confirming, and "Modificar" otherwise.
        /// </summary>
        public Affiliate Affiliate
        {
            get { return _affiliate; }
            set
            {
                SetValue(ref _affiliate, value);
                ButtonText = (Affiliate.NecesitaConfirmarContacto) ? "Confirmar" : "Modificar";
            }
        }

        public Contact Contact
        {
            get { return _contact; }
            set { SetValue(ref _contact, value); }
        }

        public string ContactName
        {
            get { return _contactName; }
            set { SetValue(ref _contactName, value); }
        }

        public string ContactPhone
        {
            get { return _contactPhone; }
            set { SetValue(ref _contactPhone, value); }
        }

        /// <summary>
        /// NoEmail follows this field and becomes true whenever the email is null or empty. Setting
        /// string.Empty in the constructor therefore starts it as true.
        /// </summary>
        public string ContactEmail
        {
            get { return _contactEmail; }
            set 
            { 
                SetValue(ref _contactEmail, value);
                NoEmail = string.IsNullOrEmpty(_contactEmail);
            }
        }

        public string LastUpdate
        {
            get { return _lastUpdate; }
            set { SetValue(ref _lastUpdate, value); }
        }

        public string ErrorText
        {
            get { return _errorText; }
            set { SetValue(ref _errorText, value); }
        }

        public string ButtonText
        {
            get { return _buttonText; }
            set { SetValue(ref _buttonText, value); }
        }

        public bool NoEmail
        {
            get { return _noEmail; }
            set { SetValue(ref _noEmail, value); }
        }

        public bool AreViewsEnabled
        {
            get { return _areViewsEnabled; }
            set { SetValue(ref _areViewsEnabled, value); }
        }

        public bool IsBackgroundTaskRunning
        {
            get { return _isBackgroundTaskRunning; }
            set { SetValue(ref _isBackgroundTaskRunning, value); }
        }

        public ICommand OnAppearingCommand { get; }
        public ICommand UpdateCommand { get; }
        public ICommand NoEmailCommand { get; }

        #endregion

        #region Constructor

        public ContactViewModel(
            IContactService contactService,
            ILoadingService loadingService,
            IMessageService messageService,
            INavigationService pageService)
        {
            _contactService = contactService;
            _loadingService = loadingService;
            _messageService = messageService;
            _pageService = pageService;

            OnAppearingCommand = new Command(async (vm) => await OnAppearing());
            UpdateCommand = new Command(async (vm) => await OnUpdateTapped());
            // The bound bool is the no-email state. Only true clears the email; false leaves the
            // field as it is.
            NoEmailCommand = new Command<bool>((vm) => ClearEmail(vm));
            AreViewsEnabled = true;
            ContactEmail = string.Empty;
        }

        #endregion

        #region Private methods

        void ClearEmail(bool noEmail)
        {
            if (noEmail)
                ContactEmail = string.Empty;
        }

        /// <summary>
        /// If the fetch returns null or an error contact, the fields keep their previous values.
        /// The loading indicator is hidden in both cases.
        /// </summary>
        async Task OnAppearing()
        {
            ShowLoadingMessage("Cargando contacto...");

            Contact = await _contactService.GetContact(GetAffiliateParams());

            if (IsContactValid())
            {
                SetContactInfo();
            }

            HideLoadingMessage();
        }

        void SetContactInfo()
        {
            ContactName = Contact.NOMBRE;
            ContactPhone = Contact.TELEFONO;
            ContactEmail = Contact.EMAIL;

            // The confirmation time is used when present; otherwise the contact's stored timestamp
            // is used. It is then formatted with the invariant culture as two-digit day, two-digit
            // month and four-digit year, separated by slashes.
            var date = Contact.FECHAHORACONFIRMO.HasValue
                ? Contact.FECHAHORACONFIRMO.Value
                : Contact.FECHAHORA;

            LastUpdate = date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        async Task OnUpdateTapped()
        {
            var wasModified = false;
            var confirmationNeeeded = Affiliate.NecesitaConfirmarContacto;

            // Limpiamos errores 
            ShowNoError();

            if (!IsInformationValid())
                return;

            // Name and phone are compared exactly and the email ignores case. So if only the
            // letter case of the email is changed, this counts as no change: a pending
            // confirmation is sent, or else the no-change error is shown.
            if (DidContactInformationChanged())
            {
                wasModified = await UpdateContactInformation();
            }
            else
            {
                // Si no se cambió información
                if (confirmationNeeeded)
                {
                    // Mandamos confirmación
                    wasModified = await UpdateContactInformation(needsConfirmation: true);
                }
                else
                {
                    // Notificamos error
                    ShowNoChangeError();
                }
            }

            // The page is left only when confirmation was required and the server accepted the
            // request. Plain edits keep the user on this page.
            if (confirmationNeeeded & wasModified)
            {
                await _pageService.PopAsync();
            }
        }

        async Task<bool> UpdateContactInformation(bool needsConfirmation = false)
        {
            ShowLoadingMessage("Actualizando información...");

            // The confirmation path sends only the affiliate number, while the update path sends
            // the edited fields.
            var response = (needsConfirmation)
                ? await _contactService.ConfirmContactInfo(GetAffiliateParams())
                : await _contactService.UpdateContact(GetContactParams());

            HideLoadingMessage();
            // The server's message is shown whether the request succeeded or failed.
            _messageService.LongAlert(response?.Mensaje);

            // A null response makes response?.Error null, which is not equal to false, so a
            // missing reply counts as a failure.
            if (response?.Error == false)
            {
                // Sent after both a successful update and a successful confirmation.
                SendConfirmationMessage();

                return true;
            }

            return false;
        }

        void ShowLoadingMessage(string message)
        {
            _loadingService.Show(message);
        }

        void HideLoadingMessage()
        {
            _loadingService.Hide();
        }

        void SendConfirmationMessage()
        {
            MessagingCenter.Send(this, "contactConfirmed");
        }

        AffiliateParams GetAffiliateParams() =>
            new AffiliateParams()
            {
                NumAfiliacion = _affiliate.NumAfiliacion.ToString()
            };

        /// <summary>
        /// This is reached only from OnUpdateTapped after IsInformationValid has shown that
        /// ContactPhone parses as Int64, so the conversion does not fail on that path. The email is
        /// sent lowercased, and a null email becomes an empty string.
        /// </summary>
        ContactParams GetContactParams() =>
            new ContactParams()
            {
                NumAfiliacion = _affiliate.NumAfiliacion.ToString(),
                Nombre = ContactName,
                Telefono = Convert.ToInt64(ContactPhone),
                Correo = ContactEmail?.ToLower() ?? ""
            };

        /// <summary>
        /// Checks run in order and stop at the first failure, leaving one message in ErrorText. The
        /// email is optional and is checked for format only when it is non-empty. For example, a
        /// phone of "555-1234" passes the empty check but fails parsing, so the invalid phone
        /// message appears.
        /// </summary>
        bool IsInformationValid()
        {
            if (!IsStringEntryValid(ContactName))
            {
                ShowEmptyNameError();
                return false;
            }

            if (!IsStringEntryValid(ContactPhone))
            {
                ShowEmptyPhoneError();
                return false;
            }

            if (!IsNumberValid(ContactPhone))
            {
                ShowInvalidPhoneError();
                return false;
            }

            if (IsStringEntryValid(ContactEmail) && !IsEmailValid(ContactEmail))
            {
                ShowNoValidEmailError();
                return false;
            }

            return true;
        }

        bool IsContactValid() => Contact != null && !Contact.Error;

        /// <summary>
        /// When Contact is null, every left side is null while the validated name is non-empty, so
        /// any input counts as changed.
        /// </summary>
        bool DidContactInformationChanged()
        {
            if (Contact?.NOMBRE != ContactName ||
                Contact?.TELEFONO != ContactPhone ||
                 Contact?.EMAIL?.ToLower() != ContactEmail?.ToLower())
            {
                return true;
            }

            return false;
        }

        bool IsStringEntryValid(string entry) => !string.IsNullOrEmpty(entry);

        bool IsEmailValid(string email) => email.ToLower().IsEmail();

        bool IsNumberValid(string phone)
        {
            var dummy = 0L;

            return Int64.TryParse(phone, out dummy);
        }

        void ShowEmptyNameError()
        {
            ErrorText = "Debes ingresar un nombre";
        }

        void ShowEmptyPhoneError()
        {
            ErrorText = "Debes ingresar un número de teléfono";
        }

        void ShowInvalidPhoneError()
        {
            ErrorText = "Debes de ingresar un número de teléfono válido";
        }

        void ShowEmptyEmailError()
        {
            ErrorText = "Debes ingresar un correo electrónico";
        }

        void ShowNoValidEmailError() 
        {
            ErrorText = "Ingresa un correo electrónico válido";
        }

        void ShowNoChangeError()
        {
            ErrorText = "No se modificó ningún campo";
        }

        void ShowNoError()
        {
            ErrorText = "";
        }

        #endregion
    }
}
