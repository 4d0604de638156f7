namespace LanmeRix.ViewModels.AffiliateServices.Medicines
{
    using LanmeRix.Models.NetworkRequests;
    using LanmeRix.Models.NetworkResponses;
    using LanmeRix.Services.Navigation;
    using LanmeRix.Services.Network.Api;
    using LanmeRix.ViewModels.Contracts;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// class viewmodel of medicamentes especialidad
    /// </summary>
    /// <seealso cref="LanmeRix.ViewModels.Contracts.IListInfo&lt;LanmeRix.Models.NetworkResponses.SpecialtyMedicine&gt;" />
    /// <seealso cref="LanmeRix.ViewModels.Contracts.ITappableItem" />
    public class SpecialtyMedicinesViewModel : IListInfo<SpecialtyMedicine>, ITappableItem
    {
        /// <summary>
        /// The page service
        /// </summary>
        private readonly INavigationService _pageService;
        /// <summary>
        /// The prescription service
        /// </summary>
        private readonly IPrescriptionService _prescriptionService;

        /// <summary>
        /// Gets or sets the affiliate.
        /// </summary>
        /// <value>
        /// The affiliate.
        /// </value>
        public Affiliate Affiliate { get; set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <returns></returns>
        public string GetTitle()
        {
            return "Tus Medicamentos a Surtir";
        }

        /// <summary>
        /// Gets the loading message.
        /// </summary>
        /// <returns></returns>
        public string GetLoadingMessage()
        {
            return "Obteniendo tus medicamentos...";
        }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <returns></returns>
        public string GetErrorMessage()
        {
            return "Actualmente no cuentas con medicamentos.";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialtyMedicinesViewModel"/> class.
        /// </summary>
        /// <param name="pageService">The page service.</param>
        /// <param name="prescriptionService">The prescription service.</param>
        public SpecialtyMedicinesViewModel(INavigationService pageService,
            IPrescriptionService prescriptionService)
        {
            _pageService = pageService;
            _prescriptionService = prescriptionService;
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <returns></returns>
        public async Task<IList<SpecialtyMedicine>> GetItems()
        {
            var parameters = GetParameters();
            IList<SpecialtyMedicine> response = await _prescriptionService.GetSpecialtyMedicines(parameters);
            return response;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <returns></returns>
        private AffiliateParams GetParameters()
        {
            return new AffiliateParams
            {
                NumAfiliacion = Affiliate.NumAfiliacion.ToString()
            };
        }

        /// <summary>
        /// Called when [item tapped].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public Task OnItemTapped(object item)
        {
            // Tapping a medicine does nothing.
            return Task.CompletedTask;
        }
    }
}
