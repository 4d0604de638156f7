/*
 * Lists the signed-in affiliate's family members and, for the member tapped, opens the service
 * page selected by ServiceType. GetItems runs on a worker thread. It asks the appointments service
 * for the family, upserts each valid entry into the local OfflineAffiliate table keyed by
 * affiliation number, and then builds the returned list from that table. OnItemTapped remembers
 * the tapped member in _affiliate, creates the page for ServiceType and, when that member still
 * needs to confirm contact data, shows the contact page first. A MessagingCenter subscription made
 * in the constructor clears that flag on the remembered member once the contact page reports
 * confirmation.
 */
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Enums;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Session;
using LanmeRix.Services.Widget;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.AffiliateServices.Attentions;
using LanmeRix.Views.AffiliateServices.Medicines;
using LanmeRix.Views.Appointments;
using LanmeRix.Views.Credential;
using LanmeRix.Views.Laboratory.AllAppointments;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.YourPrescription;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.Family
{
    public class FamilyViewModel : IListInfo<Affiliate>, ITappableItem
    {
        private readonly INavigationService _pageService;
        private readonly IAppointmentsService _appointmentsService;
        private readonly ISessionService _sessionService;
        private readonly IWidgetService _widgetService;
        private Affiliate _affiliate;
        /// <summary>
        /// Created anew on each GetItemsDB call. The same instance serves both the upserts and the
        /// final read.
        /// </summary>
        public ITableHelper<OfflineAffiliate> _offilineAffiliate;

        public string GetTitle() => "Nucleo Familiar";
        public string GetLoadingMessage() => "Cargando afiliados...";
        public string GetErrorMessage() => "No se encontraron afiliados";
        /// <summary>
        /// Set before taps arrive; the switch in OnItemTapped uses it to choose the page to open.
        /// </summary>
        public YourServicesMenuItem ServiceType { get; set; }

        public FamilyViewModel(INavigationService pageService, IAppointmentsService appointmentsService, ISessionService sessionService, IWidgetService widgetService)
        {
            _pageService = pageService;
            _appointmentsService = appointmentsService;
            _sessionService = sessionService;
            _widgetService = widgetService;
            SubscribeToConfirmationMessage();
        }
        /// <summary>
        /// The subscription is keyed to this instance and the "contactConfirmed" message. It
        /// changes only the last tapped Affiliate object, so a later tap on that same object skips
        /// the contact page.
        /// </summary>
        private void SubscribeToConfirmationMessage()
        {
            MessagingCenter.Subscribe<ContactViewModel>(
                this,
                "contactConfirmed",
                sender =>
                {
                    if (_affiliate != null)
                    {
                        _affiliate.NecesitaConfirmarContacto = false;
                    }
                }
            );
        }
        /// <summary>
        /// Task.Run moves the whole load, including the blocking wait on .Result inside GetItemsDB,
        /// off the caller's thread.
        /// </summary>
        public async Task<IList<Affiliate>> GetItems() => await Task.Run(() => GetItemsDB());
        private IList<Affiliate> GetItemsDB()
        {
            IList<Affiliate> items = new List<Affiliate>();
            var param = GetParameters();
            // int.Parse throws FormatException if the session's affiliation number is not an
            // integer. The parsed value is stored as Asegurado on every row saved here.
            var asegurado = int.Parse(param.NumAfiliacion);
            this._offilineAffiliate = new TableHelper<OfflineAffiliate>();

            var affiliateparam = new AffiliateParams
            {
                NumAfiliacion = param.NumAfiliacion
            };

            var onlineAffiliates = _appointmentsService.GetFamilyAffiliates(affiliateparam).Result.ToList();
            IList<OfflineAffiliate> localAffilates = this._offilineAffiliate.GetItems();
            OfflineAffiliate local = null;
            if (onlineAffiliates.Count > 0)
            {
                foreach (var affiliate in onlineAffiliates)
                {
                    // Entries whose Mensaje is not exactly "OK", or whose Error is set, are
                    // skipped and leave any stored row for that member unchanged.
                    if (affiliate.Mensaje == "OK" && !affiliate.Error)
                    {
                        OfflineAffiliate offilineAffilate = new OfflineAffiliate
                        {
                            Edad = affiliate.Edad,
                            Grupo = affiliate.Grupo,
                            ImagenAfiliado = affiliate.ImagenAfiliado,
                            NecesitaConfirmarContacto = affiliate.NecesitaConfirmarContacto,
                            NombrePaciente = affiliate.NombrePaciente,
                            NumAfiliacion = (int)affiliate.NumAfiliacion,
                            Sexo = affiliate.Sexo,
                            Asegurado = asegurado,
                            UnidadMedica = affiliate.UnidadMedica,
                            IdUnidadMedica = affiliate.IdUnidadMedica,
                        };
                        // Matches by affiliation number against the snapshot read before the loop.
                        // A member not yet stored is inserted, and a known member has its stored
                        // row updated with the fresh values.
                        if ((local = localAffilates.FirstOrDefault(x => x.NumAfiliacion == affiliate.NumAfiliacion)) == null)
                        {
                            this._offilineAffiliate.SaveItem(offilineAffilate);
                        }
                        else
                        {
                            this._offilineAffiliate.UpdateItem(local, offilineAffilate);
                        }

                    }
                }
            }
            // The table is read again after the upserts, so the result holds the fresh data plus
            // any stored rows the service did not return this time. When the online list is empty,
            // the result is built entirely from stored rows.
            var list = this._offilineAffiliate.GetItems().ToList();

            foreach (OfflineAffiliate offlineAffiliate in list)
            {
                // Rows rebuilt from storage are always marked Error false and Mensaje "OK", and
                // Asegurado is not carried over.
                items.Add(new Affiliate
                {
                    Edad = offlineAffiliate.Edad,
                    Grupo = offlineAffiliate.Grupo,
                    ImagenAfiliado = offlineAffiliate.ImagenAfiliado,
                    NecesitaConfirmarContacto = offlineAffiliate.NecesitaConfirmarContacto,
                    NombrePaciente = offlineAffiliate.NombrePaciente,
                    NumAfiliacion = offlineAffiliate.NumAfiliacion,
                    UnidadMedica = offlineAffiliate.UnidadMedica,
                    IdUnidadMedica = offlineAffiliate.IdUnidadMedica,

                    Sexo = offlineAffiliate.Sexo,
                    Error = false,
                    Mensaje = "OK",
                });
            }
            // Returned as an array, which satisfies the IList<Affiliate> return type.
            return items.ToArray();

        }

        private AffiliateParams GetParameters()
        {
            return new AffiliateParams
            {
                NumAfiliacion = _sessionService.GetAffiliationNumber()
            };
        }

        public async Task OnItemTapped(object item) {
            // Kept after the tap so the confirmation handler and the launch helpers below all work
            // on this member.
            _affiliate = item as Affiliate;

            Page view = null;

            switch (ServiceType)
            {
                case YourServicesMenuItem.Appointments:
                    view = new AllAppointmentsView(_affiliate);
                    break;
                // Of the cases here, only the credential case first writes the member's name,
                // number and photo into the session and restarts the widget before building its
                // page.
                case YourServicesMenuItem.ElectronicCredential:
                    UpdateCredentialInfo();
                    UpdateCredentialWidget();
                    view = new ElectronicCredentialView(_affiliate);
                    break;
                case YourServicesMenuItem.MedicalPrescription:
                    view = new PrescriptionsView(_affiliate);
                    break;
                case YourServicesMenuItem.Attentions:
                    view = new AttentionView(_affiliate);
                    break;
                case YourServicesMenuItem.SpecializedMedicines:
                    view = new SpecialtyMedicinesView(_affiliate);
                    break;
                case YourServicesMenuItem.ClinicResults:
                    view = new AllLaboratoryAppointmentsView(_affiliate);
                    break;
            }

            await LaunchViewOrContactView(view);
        }

        private void UpdateCredentialInfo()
        {
            string imagenbase64 = null;
            // Without a photo, null is passed in place of a Base64 string.
            if (_affiliate.ImagenAfiliado != null) {
                imagenbase64 = Convert.ToBase64String(_affiliate.ImagenAfiliado);
            }
            
            _sessionService.UpdateCredentialInfo(_affiliate.NombrePaciente, _affiliate.NumAfiliacion.ToString(), imagenbase64);
        }

        private void UpdateCredentialWidget()
        {
            _widgetService.RestartWidget();
        }

        private async Task LaunchViewOrContactView(Page view)
        {
            // Reads the flag as it stands at tap time. A member already cleared by the
            // confirmation handler goes straight to the chosen page.
            if (_affiliate.NecesitaConfirmarContacto)
            {
                await LaunchViewBeforeContactView(view);
            }
            else
            {
                await LaunchView(view);
            }
        }

        /// <summary>
        /// Pushes the contact page with PushAsync first, then passes the chosen page and the
        /// contact page to PushPageBefore. On this path the chosen page is not pushed through
        /// PushAsync.
        /// </summary>
        private async Task LaunchViewBeforeContactView(Page view)
        {
            var contactView = new ContactView(_affiliate);

            await LaunchView(contactView);
            _pageService.PushPageBefore(view, contactView);
        }

        private async Task LaunchView(Page view)
        {
            await _pageService.PushAsync(view);
        }

    }
}
