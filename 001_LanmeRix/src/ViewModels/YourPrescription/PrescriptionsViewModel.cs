/*
 * Supplies the content for a list page of an affiliate's prescriptions through
 * IListInfo<Prescription> and ITappableItem. It provides the title, loading and empty messages,
 * items fetched from the prescription service, and tap handling that pushes a MedicinesView for
 * the tapped prescription. It holds no bindable state. Affiliate must be set before GetItems,
 * because GetParameters reads it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Connectivity;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.YourPrescription;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.YourPrescription
{
    public class PrescriptionsViewModel : IListInfo<Prescription>, ITappableItem
    {
        private readonly INavigationService _pageService;
        private readonly IPrescriptionService _prescriptionService;
        private readonly IConnectivityService _connectivyService;

        public Affiliate Affiliate { get; set; }

        public PrescriptionsViewModel(INavigationService pageService,
                                      IPrescriptionService prescriptionService,
                                      IConnectivityService connectivityService)
        {
            _pageService = pageService;
            _prescriptionService = prescriptionService;
            _connectivyService = connectivityService;
        }

        public string GetTitle() => "Tus Recetas Médicas";

        public string GetLoadingMessage() => "Obteniendo tus recetas...";

        /// <summary>
        /// The message is chosen from connectivity at the moment it is asked for, so an empty list
        /// reads differently offline and online.
        /// </summary>
        public string GetErrorMessage()
        {
            if (_connectivyService.HasInternetConnection())
            {
                return "Actualmente no cuentas con recetas médicas";
            }
            return "No te encuentras conectado a Internet, revisa tu conexión e intenta nuevamente.";
        }

        /// <summary>
        /// Returns the service's list as is, with no filtering here.
        /// </summary>
        public async Task<IList<Prescription>> GetItems()
        {
            return await _prescriptionService.GetPrescriptions(GetParameters());
        }

        private AffiliateParams GetParameters()
        {
            return new AffiliateParams
            {
                NumAfiliacion = Affiliate.NumAfiliacion.ToString()
            };
        }

        public async Task OnItemTapped(object item)
        {
            // An item that is not a Prescription becomes null through "as" and is passed on to
            // MedicinesView as null.
            var prescription = item as Prescription;
            await LaunchMedicinesView(prescription);
        }

        private async Task LaunchMedicinesView(Prescription prescription) =>
            await _pageService.PushAsync(new MedicinesView(prescription));
    }
}
