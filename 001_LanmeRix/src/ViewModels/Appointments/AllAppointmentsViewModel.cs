/*
 * Loads a member's appointments from the appointments service and splits them into upcoming, past
 * and cancelled lists for the view, each with a message shown when it is empty. LoadItems drives
 * the flow. RefreshItems sets IsRefreshing around UpdateList, which builds parameters from
 * Affiliate and assigns the result to Items. The Items setter may discard the list and set the
 * three messages. LoadItems then sorts and filters the lists, or clears them, and finally clears
 * IsLoading. Affiliate must be set before LoadItems or any command runs, because every request
 * reads its NumAfiliacion.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Linq;

using LanmeRix.Models;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Message;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Calendar;
using LanmeRix.Services.Connectivity;
using LanmeRix.Services.Session;
using LanmeRix.Views.AffiliateServices.Appointments.RequestAppointment;
using LanmeRix.Views.Appointments;

namespace LanmeRix.ViewModels.Appointments
{
    public class AllAppointmentsViewModel : BaseViewModel, ILoadableItems
    {
        /// <summary>
        /// Appended after two line breaks to the server's reply when a cancellation returns text,
        /// in ShowCustomCancelledAlert.
        /// </summary>
        public static readonly string CancellationNote = "\n\nNota: Le recordamos evitar 2 o mas cancelaciones en una misma semana para que no le sea restringido este medio de agendar citas";

        private readonly INavigationService _pageService;
        private readonly IAppointmentsService _appointmentsService;
        private readonly IMessageService _messageService;
        private readonly ILoadingService _loadingService;
        private readonly ICalendarService _calendarService;
        private readonly IIpService _ipService;
        private readonly ISessionService _sessionService;
        private readonly IConnectivityService _connectivityService;

        private string _title;

        /// <summary>
        /// Raw list from the service; the Items setter replaces it with null when it is empty or
        /// reports an error.
        /// </summary>
        private IList<AgendaAppointment> _items;

        /// <summary>
        /// Next, Previous and Cancelled each have an empty flag, recomputed by that list's setter,
        /// and a message the view can show in place of the list.
        /// </summary>
        private bool _isNextEmpty;
        private string _NextMessage;
        private IList<AgendaAppointment> _next;

        private bool _isPreviousEmpty;
        private string _PreviousMessage;
        private IList<AgendaAppointment> _previous;

        private bool _isCancelledEmpty;
        private string _CancelledMessage;
        private IList<AgendaAppointment> _cancelled;

        private bool _isRefreshing;
        private bool _isPullToRefreshEnabled;
        private bool _isLoading;
        private Affiliate _affiliate;

        /// <summary>
        /// Cancel and Reminder receive the tapped appointment as the command parameter; Request and
        /// Refresh ignore theirs.
        /// </summary>
        public ICommand RequestCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand ReminderCommand { get; }

        public string Title
        {
            get { return _title; }
            set { SetValue(ref _title, value); }
        }

        public string EmptyListError()
        {
            return "No se han encontrado citas";
        }

        public IList<AgendaAppointment> Items
        {
            get { return _items; }
            // Change notification is raised with the incoming list first. Afterwards, if the list
            // is empty or its first element has Error set, the messages are chosen and the backing
            // field is nulled without a second notification, so LoadItems later reads null and
            // takes its clearing branch. A single element whose Mensaje is the "no appointments
            // for the patient" text gets the three "not found" messages. Otherwise, offline gives
            // the connection message and online with zero items gives the retrieval-failed
            // message. An online error element with any other text leaves the messages as they
            // were.
            set
            {
                SetValue(ref _items, value);
                if (_items != null)
                {
                    if (_items.Count == 0 || _items.First().Error)
                    {
                        if (_items.Count() == 1 && _items.First().Mensaje == "No se han encontrado citas del paciente.")
                        {
                            NextMessage = "No se encontraron citas próximas.";
                            PreviousMessage = "No se encontraron citas anteriores.";
                            CancelledMessage = "No se encontraron citas canceladas.";
                        }
                        else
                        {
                            if (!_connectivityService.HasInternetConnection()) PreviousMessage = CancelledMessage = NextMessage = "No te encuentras conectado a Internet, revisa tu conexión e intenta nuevamente.";
                            else if (_items.Count == 0) PreviousMessage = CancelledMessage = NextMessage = "No se pudo recuperar la información, por favor intente nuevamente mas tarde.";
                        }
                        // Written to the field directly, bypassing SetValue, so bindings still
                        // hold the list passed in while the getter returns null.
                        _items = null;
                    }
                }
            }
        }

        public bool IsNextEmpty
        {
            get { return _isNextEmpty; }
            set { SetValue(ref _isNextEmpty, value); }
        }

        public string NextMessage
        {
            get { return _NextMessage; }
            set { SetValue(ref _NextMessage, value); }
        }

        public IList<AgendaAppointment> Next
        {
            get { return _next; }
            set
            {
                SetValue(ref _next, value);
                // Recomputed on every assignment; null counts as empty, so clearing a list raises
                // the flag.
                IsNextEmpty = IsListEmpty(Next);
            }
        }

        public bool IsPreviousEmpty
        {
            get { return _isPreviousEmpty; }
            set { SetValue(ref _isPreviousEmpty, value); }
        }

        public string PreviousMessage
        {
            get { return _PreviousMessage; }
            set { SetValue(ref _PreviousMessage, value); }
        }

        public IList<AgendaAppointment> Previous
        {
            get { return _previous; }
            set
            {
                SetValue(ref _previous, value);
                IsPreviousEmpty = IsListEmpty(Previous);
            }
        }

        public bool IsCancelledEmpty
        {
            get { return _isCancelledEmpty; }
            set { SetValue(ref _isCancelledEmpty, value); }
        }

        public string CancelledMessage
        {
            get { return _CancelledMessage; }
            set { SetValue(ref _CancelledMessage, value); }
        }

        public IList<AgendaAppointment> Cancelled
        {
            get { return _cancelled; }
            set
            {
                SetValue(ref _cancelled, value);
                IsCancelledEmpty = IsListEmpty(Cancelled);
            }
        }

        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetValue(ref _isRefreshing, value); }
        }

        public bool IsPullToRefreshEnabled
        {
            get { return _isPullToRefreshEnabled; }
            set { SetValue(ref _isPullToRefreshEnabled, value); }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                SetValue(ref _isLoading, value);
                // Pull-to-refresh stays disabled while a load is in progress and comes back when
                // LoadItems sets IsLoading to false.
                IsPullToRefreshEnabled = !_isLoading;
            }
        }

        private static bool IsListEmpty(IList<AgendaAppointment> list)
        {
            return list == null || list.Count == 0;
        }

        public Affiliate Affiliate
        {
            get { return _affiliate; }
            set { SetValue(ref _affiliate, value); }
        }

        /// <summary>
        /// Dependencies are stored, each command wraps one async handler, and all three messages
        /// start as the retrieval-failed text. That text stays visible if a load fails before any
        /// other message is set.
        /// </summary>
        public AllAppointmentsViewModel(INavigationService pageService,
                                IAppointmentsService appointmentsService,
                                IMessageService messageService,
                                ILoadingService loadingService,
                                IIpService ipService,
                                ICalendarService calendarService,
                                ISessionService sessionService,
                                IConnectivityService connectivityService)
        {
            _pageService = pageService;
            _appointmentsService = appointmentsService;
            _messageService = messageService;
            _loadingService = loadingService;
            _calendarService = calendarService;
            _ipService = ipService;
            _sessionService = sessionService;
            _connectivityService = connectivityService;
            
            // The command parameter (vm) is passed through to the cancel and reminder handlers;
            // Refresh simply reruns LoadItems.
            RequestCommand = new Command(async vm => await OnRequestAppointment());
            CancelCommand = new Command(async vm => await OnCancelAppointmentTapped(vm));
            RefreshCommand = new Command(async vm => await LoadItems());
            ReminderCommand = new Command(async vm => await OnCreateReminderTapped(vm));
            
            Title = "Citas";
            PreviousMessage = CancelledMessage = NextMessage = "No se pudo recuperar la información, por favor intente nuevamente mas tarde.";
        }

        /// <summary>
        /// The parameter is cast with "as", so anything that is not an AgendaAppointment reaches
        /// the calendar service as null. No await occurs, so the method completes synchronously.
        /// </summary>
        private async Task OnCreateReminderTapped(object appointment)
        {
            AgendaAppointment appointmentToSet = appointment as AgendaAppointment;
            _calendarService.AddAppointment(appointmentToSet);
        }

        protected async Task<IList<AgendaAppointment>> GetItems(AffiliateParams parameters)
        {
            return await _appointmentsService.GetAllAppointments(parameters);
        }

        /// <summary>
        /// Throws NullReferenceException if Affiliate has not been set.
        /// </summary>
        protected AffiliateParams GetParameters()
        {
            return new AffiliateParams { NumAfiliacion = Affiliate.NumAfiliacion.ToString() };
        }

        /// <summary>
        /// After RefreshItems, Items is either null or non-empty with a first element not flagged
        /// as an error. Items is re-sorted newest first. Next keeps only "Activa" entries, soonest
        /// first. Previous keeps "Asistio" and "Inasistencia" entries in newest-first order.
        /// Cancelled keeps "Cancelada" entries. Entries with any other Estado appear in no list.
        /// Example: Activa on day 5, Activa on day 2 and Cancelada on day 1 give Next [2, 5],
        /// Cancelled [1], and an empty Previous with its "not found" message.
        /// </summary>
        public async Task LoadItems()
        {
            await RefreshItems();
            if (Items != null && Items.Count > 0)
            {
                // The reassignment runs the Items setter again; a non-empty list with no error
                // flag on its first element passes through unchanged.
                Items = Items.OrderByDescending(i => i.FechaCita).ToList(); 
                Next = Items.Where(i => i.Estado == "Activa").OrderBy(i => i.FechaCita).ToList();
                Previous = Items.Where(i => i.Estado == "Asistio" || i.Estado == "Inasistencia").ToList();
                Cancelled = Items.Where(i => i.Estado == "Cancelada").ToList();
                if (Previous.Count == 0) { PreviousMessage = "No se encontraron citas anteriores."; }
                if (Next.Count == 0) { NextMessage = "No se encontraron citas próximas."; }
                if (Cancelled.Count == 0) { CancelledMessage = "No se encontraron citas canceladas."; }
            }
            else
            {
                // Nulling the lists raises all three empty flags, so the view shows the messages
                // chosen by the Items setter or the constructor.
                Next = null;
                Previous = null;
                Cancelled = null;
            }
            // IsLoading is only cleared here, never set, which re-enables pull-to-refresh after
            // every load.
            IsLoading = false;
        }

        /// <summary>
        /// IsRefreshing stays true for the whole network call so a pull-to-refresh indicator spins
        /// until UpdateList returns.
        /// </summary>
        protected async Task RefreshItems()
        {
            IsRefreshing = true;
            await UpdateList();
            IsRefreshing = false;
        }

        private async Task UpdateList()
        {
            var parameters = GetParameters();
            Items = await GetItems(parameters);
        }
        
        /// <summary>
        /// The loading dialog is hidden on both branches before any alert or navigation. When the
        /// availability check returns Error, the server's Mensaje is shown as a short alert instead
        /// of opening the request page.
        /// </summary>
        private async Task OnRequestAppointment()
        {
            ShowServiceLoadingDialog();
            if (_connectivityService.HasInternetConnection())
            {
                BaseNetworkResponse response = await IsAppointmentsServiceAvailable();
                HideLoadingMessage();
                if (response.Error) { ShowCustomServerError(response.Mensaje); }
                else { await LaunchRequestAppointmentView(); }
            }
            else
            {
                HideLoadingMessage();
                ShowCustomServerError("No te encuentras conectado a Internet, revisa tu conexión e intenta nuevamente.");
            }
        }

        /// <summary>
        /// A fresh OnCreationAppointment carries the current Affiliate as FamilyMember; the booking
        /// pages that follow fill in its remaining fields.
        /// </summary>
        private async Task LaunchRequestAppointmentView()
        {
            OnCreationAppointment onCreationAppointment = new OnCreationAppointment { FamilyMember = Affiliate };
            await _pageService.PushAsync(new RequestAppointmentView(onCreationAppointment));
        }

        /// <summary>
        /// Starts the booking chain at the dates page, with the same fresh OnCreationAppointment
        /// setup as the request page.
        /// </summary>
        private async Task LaunchAvailableDatesView()
        {
            OnCreationAppointment onCreationAppointment = new OnCreationAppointment { FamilyMember = Affiliate };
            await _pageService.PushAsync(new AvailableDatesView(onCreationAppointment));
        }

        /// <summary>
        /// Declining the confirmation returns before any loading dialog or request. A null reply
        /// gets a generic error alert; any other reply is shown with the cancellation note
        /// appended. LoadItems runs after both outcomes, so the lists reflect the server's current
        /// state.
        /// </summary>
        private async Task OnCancelAppointmentTapped(object item)
        {
            bool confirmed = await IsCancelationConfirmed();
            if (!confirmed) { return; }
            ShowCancelLoadingMessage();
            var parameters = GetCancelAppointmentParams(item as AgendaAppointment);
            string serverResponse = await _appointmentsService.CancelAppointment(parameters);
            HideLoadingMessage();
            if (serverResponse == null) { await ShowCancelledErrorAlert(); }
            else { await ShowCustomCancelledAlert(serverResponse);}
            await LoadItems();
        }

        private void ShowCancelLoadingMessage()
        {
            _loadingService.Show("Cancelando cita...");
        }

        private void ShowServiceLoadingDialog()
        {
            _loadingService.Show("Entrando al servicio de citas...");
        }

        private void HideLoadingMessage()
        {
            _loadingService.Hide();
        }

        private async Task<BaseNetworkResponse> IsAppointmentsServiceAvailable()
        {
            var parameters = GetParameters();
            var response = await _appointmentsService.IsServiceAvailable(parameters);
            return response;
        }

        /// <summary>
        /// Combines the affiliation number, the appointment's CveCita and the device IP from
        /// IIpService. A null appointment (a non-AgendaAppointment parameter) throws here.
        /// </summary>
        private CancelAppointmentParams GetCancelAppointmentParams(AgendaAppointment appointment)
        {
            return new CancelAppointmentParams
            {
                NumAfiliacion = Affiliate.NumAfiliacion.ToString(),
                CveCita = appointment.CveCita,
                IP = _ipService.GetIpAddress()
            };
        }

        private async Task ShowCancelledErrorAlert()
        {
            await _pageService.DisplayAlert("Error", "Ha ocurrido un error al intentar cancelar la cita", "OK");
        }

        private void ShowCustomServerError(string message)
        {
            _messageService.ShortAlert(message);
        }
        
        private async Task ShowCustomCancelledAlert(string response)
        {
            string message = response + CancellationNote;
            await _pageService.DisplayAlert("Mensaje", message, "OK");
        }

        private async Task<bool> IsCancelationConfirmed()
        {
            bool confirmed = await DisplayCancelConfirmationAlert();
            return confirmed;
        }

        /// <summary>
        /// The two-button alert's result is returned unchanged; OnCancelAppointmentTapped proceeds
        /// only when it is true.
        /// </summary>
        private async Task<bool> DisplayCancelConfirmationAlert()
        {
            string confirmationMessage = "¿Seguro que quieres cancelar esta cita?";
            bool confirmed = await _pageService.DisplayAlert("Cancelar cita", confirmationMessage, "Si", "No");
            return confirmed;
        }
    }
}
