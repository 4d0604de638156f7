/*
 * Holds one clinic card and turns it into display values and actions. A caller first hands the
 * card to SetClinic, then calls ShowClinicInfo, which copies the unit's name, photo, address,
 * manager, visiting hours and service list into bindable properties, putting "N/A" in place of
 * empty text. Until a card is set, ShowClinicInfo and the locate command return without doing
 * anything. The call command dials a number taken from the tapped button, and the locate command
 * passes the card's coordinates and name to the map service.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Services.Map;
using LanmeRix.Services.Dialer;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu
{
    public class ClinicDetailViewModel : BaseViewModel
    {
        #region Fields

        string _title;
        ImageSource _picture;
        string _address;
        string _manager;
        string _consultation;
        string _visit;

        /// <summary>
        /// Set only through SetClinic. Every Set* helper below reads it and assumes it is non-null,
        /// which ShowClinicInfo checks before calling them.
        /// </summary>
        ClinicCard _clinicCard;
        IList<ServicesXClinic> _services;

        readonly IMap _map;
        readonly IDialer _dialerService;

        #endregion

        #region Public properties

        public string Title
        {
            get { return _title; }
            set { SetValue(ref _title, value); }
        }

        public ImageSource Picture
        {
            get { return _picture; }
            set { SetValue(ref _picture, value); }
        }

        public string Address
        {
            get { return _address; }
            set { SetValue(ref _address, value); }
        }

        public string Manager
        {
            get { return _manager; }
            set { SetValue(ref _manager, value); }
        }

        public string Consultation
        {
            get { return _consultation; }
            set { SetValue(ref _consultation, value); }
        }

        public string Visit
        {
            get { return _visit; }
            set { SetValue(ref _visit , value); }
        }

        public IList<ServicesXClinic> Services
        {
            get { return _services; }
            set { SetValue(ref _services, value); }
        }

        public ICommand CallCommand { get; }
        public ICommand LocateCommand { get; }

        #endregion

        #region Constructor

        public ClinicDetailViewModel(IMap map, IDialer dialerService)
        {
            _map = map;
            _dialerService = dialerService;

            // Command passes its parameter to CallClinic, so the binding must pass the tapped
            // ImageButton itself; that button's own CommandParameter carries the phone number.
            CallCommand = new Command(CallClinic);
            LocateCommand = new Command((vm) => ShowClinicInMap());
        }

        #endregion

        #region Public methods

        public void SetClinic(ClinicCard clinic)
        {
            _clinicCard = clinic;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the number as text from the button's CommandParameter. An empty string stops here,
        /// so the dialer is opened only when there is a number.
        /// </summary>
        void CallClinic(object item)
        {
            var button = item as ImageButton;
            var number = button.CommandParameter.ToString();

            if (string.IsNullOrEmpty(number))
                return;

            _dialerService.Open(number);
        }

        void ShowClinicInMap()
        {
            if (_clinicCard == null)
                return;

            _map.ShowPositionInMap(_clinicCard.Unidad.Latitud, _clinicCard.Unidad.Longitud, _clinicCard.Unidad.Nombre);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns early when SetClinic has not been called. Otherwise it fills every bound
        /// property from the stored card in one pass.
        /// </summary>
        public async void ShowClinicInfo()
        {
            if (_clinicCard == null)
                return;

            SetTitle();
            SetPicture();
            SetAddress();
            SetManager();
            SetVisit();
            SetServices();
        }

        #endregion

        #region Private methods

        void SetTitle()
        {
            Title = _clinicCard.Unidad.Nombre;
        }

        /// <summary>
        /// A non-empty photo byte array takes priority over the icon. The stream factory builds a
        /// fresh MemoryStream over the same bytes each time the image source asks for one, so
        /// repeated loads never share an already-read stream.
        /// </summary>
        void SetPicture()
        {
            if (_clinicCard.Unidad.Foto.Length > 0)
            {
                Picture = ImageSource.FromStream(() => new MemoryStream(_clinicCard.Unidad.Foto));
            }
            else
            {
                Picture = _clinicCard.Unidad.Icon;
            }
        }

        void SetAddress()
        {
            Address = !string.IsNullOrEmpty(_clinicCard.Unidad.Domicilio)
                ? _clinicCard.Unidad.Domicilio
                : "N/A";
        }

        void SetManager()
        {
            Manager = !string.IsNullOrEmpty(_clinicCard.Unidad.Responsable)
                ? _clinicCard.Unidad.Responsable
                : "N/A";
        }

        /// <summary>
        /// An empty service list becomes null rather than an empty list.
        /// </summary>
        void SetServices()
        {
            Services = _clinicCard.Servicios.Count > 0
                ? _clinicCard.Servicios
                : null;
        }

        void SetVisit()
        {
            Visit = !string.IsNullOrEmpty(_clinicCard.Unidad.Horario_Visitas)
                ? _clinicCard.Unidad.Horario_Visitas
                : "N/A";
        }

        #endregion

    }
}
