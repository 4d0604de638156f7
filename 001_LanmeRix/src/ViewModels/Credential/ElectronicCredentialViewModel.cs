/*
 * Shows one affiliate's electronic credential. Assigning Affiliate copies its name, number,
 * picture and medical unit into bindable properties, and a worker thread renders the affiliation
 * number as a QR image. The page's appearing and disappearing commands drive the lifecycle:
 * appearing raises the screen to maximum brightness and runs UpdateCredential, and disappearing
 * clears RecreateQrCode and restores default brightness. RecreateQrCode also acts as the flag that
 * the credential is live. Because of it, UpdateCredential does its work only once per appearance,
 * and the polling timer it starts stops on its first tick after the page disappears.
 */
using LanmeRix.ExtensionMethods;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Brightness;
using LanmeRix.Services.Navigation;
using LanmeRix.Views.MainMenu;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.Credential
{
    public class ElectronicCredentialViewModel : BaseViewModel
    {
        private readonly IBrightnessService _brightnessService;
        private readonly INavigationService _pageService;

        private ImageSource _picture;
        public ImageSource Picture
        {
            get => _picture;
            set => SetValue(ref _picture, value);
        }

        private string _name;
        public string Name
        {
            get => _name;
            set => SetValue(ref _name, value);
        }

        private string _affiliateNumber;
        public string AffiliateNumber
        {
            get => _affiliateNumber;
            set => SetValue(ref _affiliateNumber, value);
        }

        private string _MedicalUnitName;
        public string MedicalUnitName
        {
            get => _MedicalUnitName;
            set => SetValue(ref _MedicalUnitName, value);
        }

        /// <summary>
        /// The setter starts UpdateCredential without awaiting it. If this happens before the page
        /// appears, RecreateQrCode is already true when OnAppearing runs, so that second call does
        /// nothing.
        /// </summary>
        private Affiliate _affiliate;
        public Affiliate Affiliate
        {
            get => _affiliate;
            set
            {
                SetValue(ref _affiliate, value);
                UpdateCredential();
            }
        }

        private ImageSource _barcode;
        public ImageSource Barcode
        {
            get => _barcode;
            set => SetValue(ref _barcode, value);
        }

        private string _text;
        public string Text
        {
            get => _text;
            set => SetValue(ref _text, value);
        }

        public ICommand OnAppearingCommand { get; }
        public ICommand OnDisappearingCommand { get; }
        public ICommand ShowContactCommand { get; }

        /// <summary>
        /// Guards UpdateCredential: while this is true, further calls return at once.
        /// OnDisappearing sets it to false, so the next appearance rebuilds the credential and
        /// starts a fresh timer.
        /// </summary>
        private bool _recreateQrCode;
        public bool RecreateQrCode
        {
            get => _recreateQrCode;
            set => SetValue(ref _recreateQrCode, value);
        }

        /// <summary>
        /// Hour last seen by the timer, seeded when the view model is constructed. A tick that sees
        /// a different hour triggers a new QR image.
        /// </summary>
        private int _lastHour = DateTime.Now.Hour;
        /// <summary>
        /// Each started timer takes the next value of this counter. Only the timer holding the
        /// latest value keeps returning true.
        /// </summary>
        private int _lastTimer;

        public ElectronicCredentialViewModel(
            IBrightnessService brightnessService,
            INavigationService pageService
            )

        {
            _brightnessService = brightnessService;
            _pageService = pageService;

            OnAppearingCommand = new Command(async (vm) => await OnAppearing());
            OnDisappearingCommand = new Command((vm) => OnDisappearing());
            ShowContactCommand = new Command(async (vm) => await ShowContactPage());
        }

        private async Task ShowContactPage()
        {
            await _pageService.PushAsync(new ContactView(Affiliate));
        }

        private async Task OnAppearing()
        {
            IncreaseScreenBrightness();
            await UpdateCredential();
        }

        private void IncreaseScreenBrightness()
        {
            _brightnessService.SetMaxBrightness();
        }

        /// <summary>
        /// Requires Affiliate to be non-null, because every Update step dereferences it. The text
        /// fields are filled before the QR step because CreateQRCode reads AffiliateNumber.
        /// </summary>
        private async Task UpdateCredential()
        {
            if (!RecreateQrCode)
            {
                RecreateQrCode = true;
                UpdateName();
                UpdateAffiliateNumber();
                UpdatePicture();
                UpdateMedicalUnitName();
                await Task.Run(() => CreateQRCode());

                // Polls every 5 seconds. Returning false after OnDisappearing, or once a later
                // appearance has started its own timer, stops the timer.
                var timer = ++_lastTimer;
                Device.StartTimer(TimeSpan.FromMilliseconds(5000), () =>
                {
                    var newHour = DateTime.Now.Hour;
                    // Example: _lastHour is 9 and a tick at 10:00:03 reads 10. It stores 10 and
                    // regenerates the QR image in the background without waiting for it.
                    if(_lastHour != newHour)
                    {
                        _lastHour = newHour;
                        Task.Run(() => CreateQRCode());
                    }
                    return RecreateQrCode && timer == _lastTimer;
                });
            }
        }

        private void OnDisappearing()
        {
            RecreateQrCode = false;
            SetDefaultScreenBrightness();
        }

        private void SetDefaultScreenBrightness()
        {
            _brightnessService.SetDefaultBrightness();
        }

        private void UpdatePicture()
        {
            Picture = Affiliate.Icon;
        }

        private void UpdateName()
        {
            Name = Affiliate.NombrePaciente;
        }

        private void UpdateAffiliateNumber()
        {
            AffiliateNumber = Affiliate.NumAfiliacion.ToString();
        }

        private void UpdateMedicalUnitName()
        {
            // Example: IdUnidadMedica 12 and UnidadMedica "Centro" give "12 - Centro".
            MedicalUnitName = Affiliate.IdUnidadMedica.ToString() + " - " + Affiliate.UnidadMedica;
        }

        private async Task CreateQRCode()
        {
            // This runs on a thread-pool thread through Task.Run, so Barcode is assigned off the
            // UI thread.
            var qrCode = AffiliateNumber.GetQrCodeAsByteArray();
            Barcode = qrCode.ToImageSource();
        }
    }
}
