namespace LanmeRix.ViewModels.AffiliateServices.Disabilities
{
    using LanmeRix.Models.NetworkRequests;
    using LanmeRix.Models.NetworkResponses;
    using LanmeRix.Services.Disabilities;
    using LanmeRix.Services.Loading;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Session;
    using LanmeRix.ViewModels.Contracts;
    using Plugin.XamarinFormsSaveOpenPDFPackage;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    /// <summary>
    /// class of disabilities of the user
    /// </summary>
    /// <seealso cref="LanmeRix.ViewModels.Contracts.IListInfo&lt;LanmeRix.Models.NetworkResponses.Disability&gt;" />
    /// <seealso cref="LanmeRix.ViewModels.Contracts.ITappableItem" />
    public class DisabilitiesViewModel : IListInfo<Disability>, ITappableItem
    {
        /// <summary>
        /// The page service
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The disabilities service
        /// </summary>
        private readonly IDisabilitiesService _disabilitiesService;
        /// <summary>
        /// The session service
        /// </summary>
        private readonly ISessionService _sessionService;
        /// <summary>
        /// The loading service
        /// </summary>
        private readonly ILoadingService _loadingService;
        /// <summary>
        /// The disabilities maximum month
        /// </summary>
        private TimeSpan DisabilitiesMaxMonth = new TimeSpan(182, 0, 0, 0);
        /// <summary>
        /// The message error
        /// </summary>
        public string MessageError = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="DisabilitiesViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="disabilitiesService">The disabilities service.</param>
        /// <param name="sessionService">The session service.</param>
        /// <param name="loadingService">The loading service.</param>
        public DisabilitiesViewModel(INavigationService pageService, IDisabilitiesService disabilitiesService, ISessionService sessionService, ILoadingService loadingService)
        {
            _pageService = pageService;
            _disabilitiesService = disabilitiesService;
            _sessionService = sessionService;
            _loadingService = loadingService;
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            return "Tus Incapacidades";
        }

        /// <summary>
        /// Gets the loading message.
        /// </summary>
        /// <returns></returns>
        public string GetLoadingMessage()
        {
            return "Obteniendo tus incapacidades...";
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <returns></returns>
        public string GetErrorMessage()
        {
            // Matches the 182-day window used in GetParameters.
            return "Actualmente no cuentas con incapacidades autorizadas en los últimos 6 meses";
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public async Task<IList<Disability>> GetItems()
        {
            IList<Disability> response = await _disabilitiesService.GetDisabilities(GetParameters());
            return response;
        }

        /// <summary>
        /// Called when [item tapped].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public async Task OnItemTapped(object item)
        {
            // A tapped item that is not a Disability makes the parameter building throw.
            Disability disability = item as Disability;
            DisabilityCertificateParams parameters = new DisabilityCertificateParams
            {
                ClaveIncapacidad = disability.CveIncap.ToString(),
                UnidadOrigen = disability.Unidad_Ori,
                NumAfiliacion = _sessionService.GetAffiliationNumber(),
                Sistema = 24,
                IsProduction = true
            };
            _loadingService.Show("Obteniendo Certificado...");
            DisabilityCertificate response = await _disabilitiesService.GenerateCertificate(parameters);

            // The overlay is hidden on both branches before the PDF opens or the alert shows.
            if (!response.Error)
            {
                _loadingService.Hide();
                // Not awaited; MostrarPDF is async void, so its exceptions are not seen here.
                MostrarPDF(response.Reporte);
            }
            else
            {
                _loadingService.Hide();
                await _pageService.DisplayAlert("Generar Certificado", "No fue posible generar el documento de incapacidad seleccionado", "OK");
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <returns></returns>
        private DisabilityParams GetParameters()
        {
            DisabilityParams parameters = new DisabilityParams
            {
                NumAfiliacion = int.Parse(_sessionService.GetAffiliationNumber()),
                FechaTermino = DateTime.Today.ToShortDateString(),
                FechaInicio = DateTime.Today.Add(-DisabilitiesMaxMonth).ToShortDateString()
            };
            return parameters;
        }

        /// <summary>
        /// Mostrars the PDF.
        /// </summary>
        /// <param name="reporte">The reporte.</param>
        public async void MostrarPDF(byte[] reporte)
        {
            MemoryStream ms = new MemoryStream();
            // rms wraps the certificate bytes, and its contents are what get saved and shown.
            using (MemoryStream rms = new MemoryStream(reporte))
            {
                await ms.CopyToAsync(rms);
                // Saved as "Mi Incapacidad.pdf" and opened inside the app.
                await CrossXamarinFormsSaveOpenPDFPackage.Current.SaveAndView("Mi Incapacidad.pdf", "application/pdf", rms, PDFOpenContext.InApp);
            }
        }
    }
}
