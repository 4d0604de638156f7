namespace LanmeRix.ViewModels.AffiliateServices.Laboratories.AllLaboratoryAppointments
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;
    using LanmeRix.ViewModels.Contracts;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Network.Api;
    using LanmeRix.Services.Message;
    using LanmeRix.Models.NetworkResponses;
    using System.Collections.Generic;
    using LanmeRix.Services.Loading;
    using System;
    using LanmeRix.Models.NetworkRequests;
    using LanmeRix.Services.Calendar;
    using System.Linq;
    using LanmeRix.Services.Session;

    /// <summary>
    /// class viewmodel of all user LaboratoryAppointment
    /// </summary>
    /// <seealso cref="LanmeRix.ViewModels.BaseViewModel" />
    /// <seealso cref="LanmeRix.ViewModels.Contracts.ILoadableItems" />
    public class AllLaboratoryAppointmentsViewModel : BaseViewModel, ILoadableItems
    {
        /// <summary>
        /// The page service
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The laboratories service
        /// </summary>
        private readonly ILaboratoriesService _laboratoriesService;
        /// <summary>
        /// The message service
        /// </summary>
        private readonly IMessageService _messageService;
        /// <summary>
        /// The loading service
        /// </summary>
        private readonly ILoadingService _loadingService;
        /// <summary>
        /// The calendar service
        /// </summary>
        private readonly ICalendarService _calendarService;
        /// <summary>
        /// The ip service
        /// </summary>
        private readonly IIpService _ipService;
        /// <summary>
        /// The session service
        /// </summary>
        private readonly ISessionService _sessionService;
        /// <summary>
        /// The title
        /// </summary>
        private string _title;
        /// <summary>
        /// The items
        /// </summary>
        private IList<LaboratoryAppointment> _items;
        /// <summary>
        /// The is next empty
        /// </summary>
        private bool _isNextEmpty;
        /// <summary>
        /// The next
        /// </summary>
        private IList<LaboratoryAppointment> _next;
        /// <summary>
        /// The is previous empty
        /// </summary>
        private bool _isPreviousEmpty;
        /// <summary>
        /// The previous
        /// </summary>
        private IList<LaboratoryAppointment> _previous;
        /// <summary>
        /// The is cancelled empty
        /// </summary>
        private bool _isCancelledEmpty;
        /// <summary>
        /// The cancelled
        /// </summary>
        private IList<LaboratoryAppointment> _cancelled;
        /// <summary>
        /// The refreshing
        /// </summary>
        private bool _isRefreshing;
        /// <summary>
        /// The pull to refresh enabled
        /// </summary>
        private bool _isPullToRefreshEnabled;
        /// <summary>
        /// The loading
        /// </summary>
        private bool _isLoading;
        /// <summary>
        /// The affiliate
        /// </summary>
        private Affiliate _affiliate;
        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>
        /// The refresh command.
        /// </value>
        public ICommand RefreshCommand { get; }
        /// <summary>
        /// Gets the reminder command.
        /// </summary>
        /// <value>
        /// The reminder command.
        /// </value>
        public ICommand ReminderCommand { get; }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get => _title;
            set => SetValue(ref _title, value);
        }

        /// <summary>
        /// Empties the list error.
        /// </summary>
        /// <returns></returns>
        public string EmptyListError()
        {
            return "No se han encontrado laboratorios";
        }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public IList<LaboratoryAppointment> Items
        {
            get
            {
                return _items;
            }
            set
            {
                SetValue(ref _items, value);
                if (_items != null)
                {
                    // An empty response, or one whose first element has Error set, is stored as
                    // null so callers check for null only. This runs after SetValue, so the
                    // notification carries the original list.
                    if (_items.Count == 0 || _items.First().Error)
                        _items = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is next empty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is next empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsNextEmpty
        {
            get
            {
                return this._isNextEmpty;
            }
            set
            {
                SetValue(ref this._isNextEmpty, value);
            }
        }

        /// <summary>
        /// Gets or sets the next.
        /// </summary>
        /// <value>
        /// The next.
        /// </value>
        public IList<LaboratoryAppointment> Next
        {
            get
            {
                return this._next;
            }
            set
            {
                SetValue(ref this._next, value);
                // Each list setter recomputes its matching empty flag; null and zero items both
                // count as empty.
                IsNextEmpty = IsListEmpty(Next);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is previous empty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is previous empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsPreviousEmpty
        {
            get
            {
                return this._isPreviousEmpty;
            }
            set
            {
                SetValue(ref this._isPreviousEmpty, value);
            }
        }

        /// <summary>
        /// Gets or sets the previous.
        /// </summary>
        /// <value>
        /// The previous.
        /// </value>
        public IList<LaboratoryAppointment> Previous
        {
            get
            {
                return this._previous;
            }
            set
            {
                SetValue(ref this._previous, value);
                IsPreviousEmpty = IsListEmpty(Previous);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancelled empty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is cancelled empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancelledEmpty
        {
            get
            {
                return this._isCancelledEmpty;
            }
            set
            {
                SetValue(ref this._isCancelledEmpty, value);
            }
        }

        /// <summary>
        /// Gets or sets the cancelled.
        /// </summary>
        /// <value>
        /// The cancelled.
        /// </value>
        public IList<LaboratoryAppointment> Cancelled
        {
            get
            {
                return this._cancelled;
            }
            set
            {
                SetValue(ref this._cancelled, value);
                IsCancelledEmpty = IsListEmpty(Cancelled);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is refreshing.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is refreshing; otherwise, <c>false</c>.
        /// </value>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                SetValue(ref _isRefreshing, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pull to refresh enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is pull to refresh enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsPullToRefreshEnabled
        {
            get
            {
                return _isPullToRefreshEnabled;
            }
            set
            {
                SetValue(ref _isPullToRefreshEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is loading.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is loading; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetValue(ref _isLoading, value);
                // Pull-to-refresh is disabled while loading, so a refresh cannot start on top of a
                // load.
                IsPullToRefreshEnabled = !_isLoading;
            }
        }
        /// <summary>
        /// Determines whether the specified list is empty.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns></returns>
        private static bool IsListEmpty(IList<LaboratoryAppointment> list)
        {
            return list == null || list.Count == 0;
        }

        /// <summary>
        /// Gets or sets the affiliate.
        /// </summary>
        /// <value>
        /// The affiliate.
        /// </value>
        public Affiliate Affiliate
        {
            get => _affiliate;
            set
            {
                SetValue(ref _affiliate, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllLaboratoryAppointmentsViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="laboratoriesService">The laboratories service.</param>
        /// <param name="messageService">The message service.</param>
        /// <param name="loadingService">The loading service.</param>
        /// <param name="ipService">The ip service.</param>
        /// <param name="calendarService">The calendar service.</param>
        /// <param name="sessionService">The session service.</param>
        public AllLaboratoryAppointmentsViewModel(INavigationService pageService, 
            ILaboratoriesService laboratoriesService, 
            IMessageService messageService,
            ILoadingService loadingService,
            IIpService ipService,
            ICalendarService calendarService,
            ISessionService sessionService)
        {
            _pageService = pageService;
            _laboratoriesService = laboratoriesService;
            _messageService = messageService;
            _loadingService = loadingService;
            _calendarService = calendarService;
            _ipService = ipService;
            _sessionService = sessionService;
            RefreshCommand = new Command(async vm => await LoadItems());
            ReminderCommand = new Command(async vm => await OnCreateReminderTapped(vm));
            Title = "Laboratorios Programados";
        }

        /// <summary>
        /// Called when [create reminder tapped].
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <returns></returns>
        private async Task OnCreateReminderTapped(object appointment)
        {
            LaboratoryAppointment laboratoryAppointment = appointment as LaboratoryAppointment;
            // The tapped parameter is cast with 'as', so a parameter that is not a
            // LaboratoryAppointment reaches the calendar service as null.
            _calendarService.AddLaboratoryAppointment(laboratoryAppointment);
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        protected async Task<IList<LaboratoryAppointment>> GetItems(AffiliateParams parameters)
        {
            var items = await _laboratoriesService.GetAllLaboratoryAppointments(parameters);
            return items;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <returns></returns>
        protected AffiliateParams GetParameters()
        {
            AffiliateParams parameters = new AffiliateParams
            {
                NumAfiliacion = Affiliate.NumAfiliacion.ToString()
            };
            return parameters;
        }

        /// <summary>
        /// Loads the items.
        /// </summary>
        /// <returns></returns>
        public async Task LoadItems()
        {
            await RefreshItems();
            // Items is already null when the response was empty or had an error, as the Items
            // setter nulls it.
            if (Items != null && Items.Count > 0)
            {
                // Newest first by Fecha.
                Items = Items.OrderByDescending(i => i.Fecha).ToList();
                // Every appointment goes into Next, while Previous and Cancelled are cleared.
                Next = Items;
                Previous = null;
                Cancelled = null;
            }
            else
            {
                Next = null;
                Previous = null;
                Cancelled = null;
            }

            // Cleared only after the lists are assigned, which also re-enables pull-to-refresh.
            IsLoading = false;
        }

        /// <summary>
        /// Refreshes the items.
        /// </summary>
        /// <returns></returns>
        protected async Task RefreshItems()
        {
            IsRefreshing = true;
            // IsRefreshing stays true if UpdateList throws.
            await UpdateList();
            IsRefreshing = false;
        }

        /// <summary>
        /// Updates the list.
        /// </summary>
        /// <returns></returns>
        private async Task UpdateList()
        {
            AffiliateParams parameters = GetParameters();
            Items = await GetItems(parameters);
        }
    }
}
