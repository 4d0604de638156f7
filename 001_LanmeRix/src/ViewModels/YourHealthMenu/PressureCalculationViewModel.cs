/*
 * Drives a blood pressure screen. Systolic and diastolic readings are restored from the session
 * when the page appears, and each change recomputes a Spanish diagnostic text and whether the
 * go-to-clinic action is shown. A non-empty diagnostic writes both readings back to the session,
 * and when an entry loses focus, today's row in the pressure table is replaced or a new one is
 * added. The clinic action requests location permission, gets the user's position, fetches clinics
 * from the server by affiliation number, measures each distance through the map service and opens
 * the nearest clinic on the map. Short alerts cover a missing position or an empty clinic list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Map;
using LanmeRix.Services.Message;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Clinic = LanmeRix.Models.NetworkResponses.Clinic;

namespace LanmeRix.ViewModels.YourHealthMenu
{
    public class PressureCalculationViewModel : BaseViewModel
    {
        private double _systolic;
        private double _diastolic;
        private string _diagnostic;
        /// <summary>
        /// Bound visibility of the clinic action. It is true only when both readings are positive
        /// and systolic exceeds 140 or diastolic exceeds 90.
        /// </summary>
        private bool _isGoToClinicVisible;

        private readonly ISessionService _affiliateSession;
        private readonly IMessageService _messageService;
        private readonly IGeolocator _geolocator;
        private readonly ITableHelper<Pressure> _pressureTable;
        private readonly IMap _map;
        private readonly ITableHelper<Clinic> _clinicTable;
        private readonly IClinicsService _clinicsService;
        private readonly ILoadingService _loadingService;

        public double Systolic
        {
            get => _systolic;
            set
            {
                // Only a real change recomputes the diagnostic and clinic visibility, so reloading
                // an unchanged value from the session does nothing.
                var isPressureChanged = SetValue(ref _systolic, value);

                if (isPressureChanged)
                {
                    OnPressureValueChanged();
                }
            }
        }

        public double Diastolic
        {
            get => _diastolic;
            set
            {
                var isPressureChanged = SetValue(ref _diastolic, value);

                if (isPressureChanged)
                {
                    OnPressureValueChanged();
                }
            }
        }

        public string Diagnostic
        {
            get => _diagnostic;
            set
            {
                SetValue(ref _diagnostic, value);
                
                // The diagnostic is non-empty only when both readings are positive, so a
                // half-entered pair is never written to the session.
                if (IsDiagnosticValid())
                {
                    SavePressureInSession();
                }
            }
        }

        public bool IsGoToClinicVisible
        {
            get => _isGoToClinicVisible;
            set => SetValue(ref _isGoToClinicVisible, value);
        }

        public ICommand OnAppearingCommand { get; }

        public ICommand GoToClinicCommand { get; }

        public ICommand OnEntryUnfocusedCommand { get; }

        public PressureCalculationViewModel(
            ISessionService affiliateSession,
            IMessageService messageService,
            IGeolocator geolocator,
            ITableHelper<Pressure> pressureTable,
            IMap map,
            ITableHelper<Clinic> clinicTable,
            IClinicsService clinicsService,
            ILoadingService loadingService)
        {
            _affiliateSession = affiliateSession;
            _messageService = messageService;
            _geolocator = geolocator;
            _pressureTable = pressureTable;
            _map = map;
            _clinicTable = clinicTable;
            _clinicsService = clinicsService;
            _loadingService = loadingService;
            OnAppearingCommand = new Command(vm => OnAppearing());
            GoToClinicCommand = new Command(async vm => await OnGoToClinicTapped());
            OnEntryUnfocusedCommand = new Command(async vm => await OnEntryUnfocused());
            // Replaces the initial null with an empty string. Because the result is empty, no
            // session write happens during construction.
            Diagnostic = string.Empty;
        }

        private void OnAppearing()
        {
            GetPressureValuesFromSession();
        }

        private void SavePressureInSession()
        {
            SaveSystolicInSession();
            SaveDiastolicInSession();
        }

        private void GetPressureValuesFromSession()
        {
            // Systolic is restored first. For example, a fresh instance with stored 150 and 95
            // first yields an empty diagnostic with the action hidden, then "Su presión es
            // elevada" with the action shown and both readings saved.
            GetSystolicFromSession();
            GetDiastolicFromSession();
        }

        private async Task OnGoToClinicTapped()
        {
            // The permission result is not checked directly. The geolocator availability check
            // below decides whether to continue.
            await SetPermissions();
            
            if (!IsGeolocatorActive())
            {
                ShowNoUbicationError();
                return;
            }
            
            // The indicator is shown only after that check passes, and it is hidden after
            // whichever of the three outcomes below occurs.
            _loadingService.Show("Obteniendo ubicación...");

            var userPosition = await GetUserPosition();

            if (IsPositionValid(userPosition))
            {
                var clinics = await GetClinics();

                // A null or empty clinic list shows the clinics alert instead of opening the map,
                // which also guarantees a non-empty list for GetClosestClinic.
                if (clinics != null && clinics.Count > 0)
                {
                    var closestClinic = await GetClosestClinic(userPosition, clinics);

                    ShowClinicInMap(closestClinic);
                }
                else
                {
                    ShowNoClinicsInfoError();
                }
            }
            else
            {
                ShowNoUbicationError();
            }
            _loadingService.Hide();
        }

        private bool IsGeolocatorActive()
        {
            return _geolocator != null &&
                   _geolocator.IsGeolocationAvailable &&
                   _geolocator.IsGeolocationEnabled;
        }

        private async Task<Position> GetUserPosition()
        {
             // Desired accuracy is set to 50 on the shared geolocator before every lookup.
             _geolocator.DesiredAccuracy = 50;

            try
            {
                // The lookup waits up to 10 seconds. A timeout or any other exception returns
                // null, which IsPositionValid treats as no position.
                return await _geolocator.GetPositionAsync(TimeSpan.FromSeconds(10));
            }
            catch (Exception exception)
            {
                return null;
            }
        }
        
        private bool IsPositionValid(Position position)
        {
            // Exactly 0 in either coordinate counts as no fix, the same as a null position.
            return position != null && 
                   position.Latitude != 0 && 
                   position.Longitude != 0;
        }

        private async Task<LClinic> GetClosestClinic(
            Position userPosition,
            IList<LClinic> clinics)
        {
            // Each clinic object in the passed list gets its distance written onto it. Both points
            // are passed longitude first, then latitude.
            foreach (var clinic in clinics)
            {
                clinic.DistanceInMeters = _map.GetDistanceBetweenPositions(
                    userPosition.Longitude,
                    userPosition.Latitude,
                    clinic.Longitud,
                    clinic.Latitud
                );
            }

            // Returns the first clinic whose distance equals the minimum, so a tie goes to the
            // earlier clinic in the list.
            return clinics.FirstOrDefault(x => 
                x.DistanceInMeters == clinics.Min(s => s.DistanceInMeters));
        }

        private async Task<IList<LClinic>> GetClinics()
        {
            return await GetClinicsFromServer();
        }

        private async Task<IList<LClinic>> GetClinicsFromServer()
        {
            return await _clinicsService.GetClinics(GetParams());
        }

        private AffiliateParams GetParams()
        {
            // The server request is keyed only by the affiliation number held in the session.
            return new AffiliateParams()
            {
                NumAfiliacion = _affiliateSession.GetAffiliationNumber()
            };
        }

        private void SaveClinicsInDB(IList<Clinic> clinics)
        {
            foreach (var clinic in clinics)
            {
                _clinicTable.SaveItem(clinic);
            }
        }

        private async Task OnEntryUnfocused()
        {
            if (!IsDiagnosticValid())
            {
                return;
            }

            // Keeps at most one row per calendar day: today's row is replaced if it exists, and
            // otherwise a new one is added.
            var pressureFromDb = GetTodaysPressure();

            if (pressureFromDb != null)
            {
                UpdatePressureInDb(pressureFromDb);
            }
            else
            {
                AddPressureInDb();
            }
        }

        private void UpdatePressureInDb(Pressure currentPressure)
        {
            // The replacement keeps the found row's day and year, so it stays on the same date.
            var newPressure = new Pressure()
            {
                DayOfYear = currentPressure.DayOfYear,
                Year = currentPressure.Year,
                Systolic = this.Systolic,
                Diastolic = this.Diastolic,
                Diagnostic = this.Diagnostic
            };

            _pressureTable.UpdateItem(currentPressure, newPressure);
        }

        private void AddPressureInDb()
        {
            // The date keys come from the local clock cast to short, which is the pair
            // GetTodaysPressure looks for.
            var newPressure = new Pressure()
            {
                DayOfYear = (short)DateTime.Now.DayOfYear,
                Year = (short)DateTime.Now.Year,
                Systolic = this.Systolic,
                Diastolic = this.Diastolic,
                Diagnostic = this.Diagnostic
            };

            _pressureTable.SaveItem(newPressure);
        }

        private void CalculateDiagnostic()
        {
            Diagnostic = GetPressureDiagnostic();
        }

        private void OnPressureValueChanged()
        {
            CalculateDiagnostic();
            SetIsGoToClinicVisible();
        }

        private void ShowClinicInMap(LClinic clinic)
        {
            _map.ShowPositionInMap(clinic.Latitud, clinic.Longitud, clinic.Nombre);
        }

        private void GetSystolicFromSession()
        {
            Systolic = _affiliateSession.GetSystolicPressure();
        }

        private void GetDiastolicFromSession()
        {
            Diastolic = _affiliateSession.GetDiastolicPressure();
        }

        private void SaveSystolicInSession()
        {
            _affiliateSession.SetSystolicPressure(Systolic);
        }

        private void SaveDiastolicInSession()
        {
            _affiliateSession.SetDiastolicPressure(Diastolic);
        }

        private void ShowNoClinicsInfoError()
        {
            _messageService.ShortAlert("No está disponible la información de las clínicas");
        }

        private void ShowNoUbicationError()
        {
            _messageService.ShortAlert("No está disponible tu ubicación");
        }

        private Pressure GetTodaysPressure()
        {
            // Scans every row for the first one whose day of year and year match the current local
            // date.
            return _pressureTable.GetItems()
                .FirstOrDefault(i =>
                    i.DayOfYear == DateTime.Now.DayOfYear &&
                    i.Year == DateTime.Now.Year);
        }

        private bool IsDiagnosticValid()
        {
            return !string.IsNullOrEmpty(Diagnostic);
        }

        private void SetIsGoToClinicVisible()
        {
            // For example, 150/80 shows the action through systolic and 120/95 through diastolic,
            // while 130/85 hides it, as does a zero in either reading.
            IsGoToClinicVisible = Systolic > 0 && Diastolic > 0 && (Systolic > 140 || Diastolic > 90);
        }

        /// <summary>
        /// Both readings must be positive, or the result is empty. The thresholds are strict, so
        /// exactly 140 or 90 still counts as controlled. For example, 150/95 gives the combined
        /// high message, 150/80 the systolic one, 130/95 the diastolic one and 120/80 the
        /// controlled one.
        /// </summary>
        public string GetPressureDiagnostic()
        {
            if (!IsSystolicValid() ||
                !IsDisatolicValid())
            {
                return string.Empty;
            }

            if (IsSystolicHigh() && IsDiastolicHigh())
            {
                return GetHighPressureMessage();
            }

            if (IsSystolicHigh())
            {
                return GetHighSystolicMessage();
            }

            if (IsDiastolicHigh())
            {
                return GetHighDiastolicMessage();
            }

            return GetControlledPressureMessage();
        }

        private bool IsSystolicValid()
        {
            return Systolic > 0;
        }

        private bool IsDisatolicValid()
        {
            return Diastolic > 0;
        }

        private bool IsSystolicHigh()
        {
            return Systolic > 140;
        }

        private bool IsDiastolicHigh()
        {
            return Diastolic > 90;
        }

        private string GetHighPressureMessage()
        {
            return "Su presión es elevada";
        }

        private string GetHighSystolicMessage()
        {
            return "Su presión sistólica es elevada";
        }

        private string GetHighDiastolicMessage()
        {
            return "Su presión diastólica es elevada";
        }

        private string GetControlledPressureMessage()
        {
            return "Su presión está controlada";
        }
        
        public async Task SetPermissions()
        {
            try
            {
                // The user is asked for when-in-use location only when it is not already granted.
                // Any exception ends the method without being rethrown, so the caller goes on to
                // the availability check.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.LocationWhenInUse);
                if (status != PermissionStatus.Granted)
                {
                    var willNeedExplanation = await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.LocationWhenInUse);                    
                    
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.LocationWhenInUse);
                    status = results[Permission.LocationWhenInUse];
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
