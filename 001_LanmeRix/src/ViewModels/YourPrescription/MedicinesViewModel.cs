/*
 * Backs the medicines page for one prescription. The caller sets Prescription, which copies header
 * fields into bindable properties and also supplies the request keys. LoadItems, also bound to
 * RefreshCommand, picks an empty-list message from current connectivity and asks the prescription
 * service for medicines. It then assigns Items, whose setter turns empty or error results into
 * null and sets IsEmpty. IsLoading switches IsPullToRefreshEnabled off during a load. Prescription
 * must be set before LoadItems or RefreshItems, because GetParameters reads it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Connectivity;
using LanmeRix.Services.Network.Api;
using LanmeRix.ViewModels;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.YourPrescription
{
    public class MedicinesViewModel : BaseViewModel
    {
        private readonly IPrescriptionService _prescriptionService;
        private readonly IConnectivityService _connectivityService;

        private Prescription _prescription;

        private string _servicio;
        private int _cveReceta;
        private string _medico;
        private string _fechaText;
        private string _title;
        private string _emptyListError;

        private IList<Medicine> _items;

        private bool _isEmpty;
        private bool _isRefreshing;
        private bool _isPullToRefreshEnabled;
        private bool _isLoading;

        public ICommand RefreshCommand { get; }

        public Prescription Prescription
        {
            get => _prescription;
            set
            {
                // The assigned value is read straight after storing, so it must not be null. Its
                // four fields are copied out once and are not refreshed if the object changes
                // later.
                SetValue(ref _prescription, value);
                Servicio = _prescription.Servicio;
                Medico = _prescription.Medico;
                CveReceta = _prescription.CveReceta;
                FechaText = _prescription.FechaText;
            }
        }
        public string Servicio { get => _servicio; set => SetValue(ref _servicio, value); }
        public int CveReceta { get => _cveReceta; set => SetValue(ref _cveReceta, value); }
        public string Medico { get => _medico; set => SetValue(ref _medico, value); }
        public string FechaText { get => _fechaText; set => SetValue(ref _fechaText, value); }

        public string Title
        {
            get => _title;
            set => SetValue(ref _title, value);
        }

        public string EmptyListError
        {
            get => _emptyListError;
            set => SetValue(ref _emptyListError, value);
        }

        public IList<Medicine> Items
        {
            get => _items;
            set
            {
                SetValue(ref _items, value);

                if (_items != null)
                {
                    // An empty list, or one whose first item carries the Error flag, is replaced
                    // by null, through the setter so that bindings drop the raw list too.
                    if (_items.Count == 0 || _items.First().Error)
                    {
                        // Re-entering the setter with null makes the inner call set IsEmpty to
                        // true before the outer call continues. For example, a list whose first
                        // item has Error set ends as Items null with IsEmpty true.
                        Items = null;
                    }
                }

                // After the filtering _items is either null or non-empty, so null means nothing
                // to show and the error text is shown instead.
                IsEmpty = _items == null;
            }
        }

        public bool IsEmpty
        {
            get => _isEmpty;
            set => SetValue(ref _isEmpty, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetValue(ref _isRefreshing, value);
        }

        public bool IsPullToRefreshEnabled
        {
            get => _isPullToRefreshEnabled;
            set => SetValue(ref _isPullToRefreshEnabled, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                SetValue(ref _isLoading, value);

                // Pull-to-refresh is always the inverse of IsLoading, so it cannot start while a
                // load is running.
                IsPullToRefreshEnabled = !_isLoading;
            }
        }

        public MedicinesViewModel(IPrescriptionService prescriptionService, IConnectivityService connectivityService)
        {
            _prescriptionService = prescriptionService;
            _connectivityService = connectivityService;

            Title = "Medicamentos";

            // The message is chosen here and again on each LoadItems, so it reflects connectivity
            // at the most recent load.
            if(_connectivityService.HasInternetConnection())
            {
                EmptyListError = "No se pudierion cargar los medicamentos";
            }
            else
            {
                EmptyListError = "No te encuentras conectado a Internet, revisa tu conexión e intenta nuevamente.";
            }
            RefreshCommand = new Command(async (vm) => await LoadItems());
        }

        /// <summary>
        /// Returns the service result unfiltered; the empty and error filtering happens only when
        /// the result is assigned to Items.
        /// </summary>
        public async Task<IList<Medicine>> GetItems(MedicineParams parameters)
        {
            var medicines = await _prescriptionService.GetMedicines(parameters);
            return medicines;
        }

        private MedicineParams GetParameters()
        {
            // The service's IdReceta comes from the prescription's CveReceta, and UnidadOri is
            // passed through unchanged.
            return new MedicineParams
            {
                IdReceta = Prescription.CveReceta,
                UnidadOri = Prescription.UnidadOri
            };

        }

        public async Task LoadItems()
        {
            if (_connectivityService.HasInternetConnection())
            {
                EmptyListError = "No se pudierion cargar los medicamentos";
            }
            else
            {
                EmptyListError = "No te encuentras conectado a Internet, revisa tu conexión e intenta nuevamente.";
            }

            // Setting IsLoading also disables pull-to-refresh until the call returns and IsLoading
            // is cleared.
            IsLoading = true;
            Items = await GetItems(GetParameters());
            IsLoading = false;
        }

        /// <summary>
        /// Reloads using IsRefreshing instead of IsLoading and leaves EmptyListError as it was.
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
    }
}
