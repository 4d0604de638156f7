/*
 * Talks to the mobile web service for each remote feature of the app: each public method posts its
 * parameters as JSON to a named endpoint and returns the JSON body as an object or a list. All
 * requests go through GetItem or GetListItems on one shared HttpClient. Both helpers turn send
 * failures and non-200 answers into fallback results instead of throwing, so callers get an empty
 * list, an empty string or a default-constructed object. GetIpAddress is the one local method and
 * reads the device's own IPv4 address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Disabilities;
using LanmeRix.Services.Network.Api;
using LanmeRix.Services.Opinions;
using Newtonsoft.Json;

namespace LanmeRix.Services.Network
{
    /// <summary>
    /// One instance can serve each of these interfaces, and every implementation shares the helpers
    /// and the static client below.
    /// </summary>
    public class NetworkService : IPublicationsService, ILoginService, IAppointmentsService, IFirebaseTokenService,
        IClinicsService, IRegisterService, ILoanService, IContactService, IPrescriptionService, IIpService,
        IAttentionService, IOpinionsService, IDisabilitiesService, IVioletPointService, ILaboratoriesService
    {
        /// <summary>
        /// The address ends with a slash, so a relative name such as Login resolves under movil/;
        /// an override without a trailing slash would make the relative name replace the last path
        /// segment instead.
        /// </summary>
        private const string ServerUrl =
            "https://services.example/WcfService/Servicio.svc/movil/";

        /// <summary>
        /// Static, so every NetworkService shares one client and its connections;
        /// LANMERIX_SERVER_URL, when set, replaces the built-in address, and it is read once, when
        /// the class is first used.
        /// </summary>
        private static readonly HttpClient _client = new HttpClient
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("LANMERIX_SERVER_URL") ?? ServerUrl)
        };

        /// <summary>
        /// Posts the parameters as UTF-8 JSON and reads the body as a JSON array of T. A thrown
        /// error while serializing or sending, or any status but 200, gives an empty list, so
        /// callers cannot tell a failure from having no data.
        /// </summary>
        public async Task<IList<T>> GetListItems<T>(string requestUri, object parameters)
        {
            HttpResponseMessage response;
            try
            {
                // Serialization runs on the thread pool; if it throws, the exception surfaces at
                // this await and the catch below turns it into an empty list.
                var jsonParams = await Task.Run(() => JsonConvert.SerializeObject(parameters));

                var requestContent = new StringContent(jsonParams,
                    Encoding.UTF8,
                    "application/json");
                response = await _client.PostAsync(requestUri, requestContent);
            }
            catch (Exception)
            {
                var errorCollection = Enumerable.Empty<T>().ToList();
                return errorCollection;
            }

            // Only exactly 200 counts as success, so 201, 204 and every error status land here.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                var errorCollection = Enumerable.Empty<T>().ToList();
                return errorCollection;
            }

            var responseString = await response.Content
                .ReadAsStringAsync();
            // The body must be a JSON array; an object or invalid JSON makes Json.NET throw, and
            // nothing here catches it, while a literal null body returns null.
            var items = await Task.Run(() => JsonConvert.DeserializeObject<List<T>>(responseString));
            return items;
        }

        /// <summary>
        /// Same request path as GetListItems, but for a single JSON object; a send error or non-200
        /// status returns CreateErrorItem's result instead of throwing.
        /// </summary>
        public async Task<T> GetItem<T>(string requestUri, object parameters)
        {
            HttpResponseMessage response;
            try
            {
                var jsonParams = await Task.Run(() => JsonConvert.SerializeObject(parameters));

                var requestContent = new StringContent(jsonParams,
                    Encoding.UTF8,
                    "application/json");
                response = await _client.PostAsync(requestUri, requestContent);
            }
            catch (Exception)
            {
                var errorItem = CreateErrorItem<T>();
                return errorItem;
            }

            if (response.StatusCode != HttpStatusCode.OK)
            {
                var errorItem = CreateErrorItem<T>();
                return errorItem;
            }

            var responseString = await response.Content
                .ReadAsStringAsync();
            // A JSON null body yields null for class types, the one way this method returns null.
            var item = await Task.Run(() => JsonConvert.DeserializeObject<T>(responseString));
            return item;
        }

        /// <summary>
        /// Builds the failure result: string gives an empty string because string has no
        /// parameterless constructor, value types give their default such as false or 0, and other
        /// classes get a new instance, which needs a public parameterless constructor or Activator
        /// throws.
        /// </summary>
        private static T CreateErrorItem<T>()
        {
            if (typeof(T) == typeof(string))
                return (T)(object)string.Empty;

            return (T)Activator.CreateInstance(typeof(T));
        }

        /// <summary>
        /// On failure this returns a new BaseNetworkResponse rather than null.
        /// </summary>
        public async Task<BaseNetworkResponse> CheckConnection(BaseParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetItem<BaseNetworkResponse>("RevisarConexion", parameters);
            return response;
        }

        /// <summary>
        /// An empty list here means either no family members or a failed request.
        /// </summary>
        public async Task<IList<Affiliate>> GetFamilyAffiliates(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Affiliate>("NucleoFamiliar", parameters);
            return response;
        }

        public async Task<IList<AgendaAppointment>> GetAllAppointments(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<AgendaAppointment>("Citas", parameters);
            return response;
        }

        public async Task<IList<AvailableDate>> GetAvailableDates(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<AvailableDate>("Fechas", parameters);
            return response;
        }

        public async Task<IList<Doctor>> GetAvailableDoctors(DoctorParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Doctor>("Medicos", parameters);
            return response;
        }

        public async Task<IList<AvailableSchedule>> GetAvailableSchedules(ScheduleParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<AvailableSchedule>("Horarios", parameters);
            return response;
        }

        public async Task<IList<MedicalService>> GetAvailableMedicalServices(ServicesParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<MedicalService>("Servicios", parameters);
            return response;
        }

        public async Task<IList<Catalog>> GetCatalogs(CatalogParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Catalog>("Catalogo", parameters);
            return response;
        }

        public async Task<IList<PublicationNR>> GetPublications(PublicationParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<PublicationNR>("Publicaciones", parameters);
            return response;
        }

        public async Task<Archive> GetPublicationArchive(ArchiveParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait - Porque, usamos await, pero marca el problema.
            var response = await GetItem<Archive>("ImagenPublicacion", parameters);
            return response;
        }

        /// <summary>
        /// A failed login yields a default-constructed AffiliateSession, not null or an exception.
        /// </summary>
        public async Task<AffiliateSession> LoginAffiliatedUser(LoginUserParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<AffiliateSession>("Login", parameters);
            return response;
        }

        public async Task<RecoverMail> RecoverPassword(RecoverPasswordParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<RecoverMail>("RecuperarPassword", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> IsServiceAvailable(AffiliateParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("ServicioCitasDisponible", parameters);
            return response;
        }

        /// <summary>
        /// On failure the result is still a non-null NewAppointment, created by CreateErrorItem.
        /// </summary>
        public async Task<NewAppointment> CreateAppointment(CreateAppointmentParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<NewAppointment>("Cita", parameters);
            return response;
        }

        /// <summary>
        /// On failure the result is an empty string, from CreateErrorItem's special case for
        /// string.
        /// </summary>
        public async Task<string> CancelAppointment(CancelAppointmentParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<string>("CancelarCita", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> SaveOrUpdateToken(FirebaseTokenParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("GuardarTokenFirebase", parameters);
            return response;
        }

        public async Task<IList<LClinic>> GetClinics(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<LClinic>("Unidades", parameters);
            return response;
        }

        public async Task<ClinicCard> GetClinicCard(ClinicParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<ClinicCard>("FichaUnidad", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> RegisterAffiliateUser(RegisterUserParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("RegistrarUsuario", parameters);
            return response;
        }

        public async Task<IList<JobPosition>> GetJobPositions(AffiliateParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetListItems<JobPosition>("PlazasTrabajo", parameters);
            return response;
        }

        public async Task<IList<Loan>> GetActiveLoans(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Loan>("PrestamoActual", parameters);
            return response;
        }

        public async Task<Contact> GetContact(AffiliateParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<Contact>("Contacto", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> UpdateContact(ContactParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetItem<BaseNetworkResponse>("ActualizarContacto", parameters);
            return response;
        }

        /// <summary>
        /// A failed request returns false, the default of bool, which looks the same as the server
        /// answering that no confirmation is needed.
        /// </summary>
        public async Task<bool> NeedsContactConfirmation(AffiliateParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<bool>("SeNecesitaConfirmarContacto", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> ConfirmContactInfo(AffiliateParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("ConfirmarContacto", parameters);
            return response;
        }

        public async Task<IList<Prescription>> GetPrescriptions(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Prescription>("RecetasMedicas", parameters);
            return response;
        }

        public async Task<IList<Medicine>> GetMedicines(MedicineParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Medicine>("Medicamentos", parameters);
            return response;
        }

        public async Task<IList<AttentionAffiliate>> GetAttentionAffiliate(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<AttentionAffiliate>("Seguimiento", parameters);
            return response;
        }

        public async Task<Feedback> SendFeedback(FeedbackParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetItem<Feedback>("SeguimientoPAD", parameters);
            return response;
        }

        public async Task<IList<TypeMessage>> GetTypeMessage(BaseParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<TypeMessage>("TiposMensajePAD", parameters);
            return response;
        }

        public async Task<IList<Disability>> GetDisabilities(DisabilityParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<Disability>("ConsultarIncapacidades", parameters);
            return response;
        }

        public async Task<IList<SpecialtyMedicine>> GetSpecialtyMedicines(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<SpecialtyMedicine>("MedicamentosEspecializados", parameters);
            return response;
        }

        public async Task<DisabilityCertificate> GenerateCertificate(DisabilityCertificateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetItem<DisabilityCertificate>("GenerarConstanciaIncapacidad", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> ChangePassword(ChangePasswordParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetItem<BaseNetworkResponse>("CambiarPassword", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> RequestActivationMail(RequestActivationParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("SolicitarActivacion", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> ReactivateAccount(ReactivateAccountParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("ReactivarCuenta", parameters);
            return response;
        }

        public async Task<BaseNetworkResponse> SendSurvey(VioletPointSurveyParams parameters)
        {
            // ReSharper disable once PossiblyMistakenUseOfAwait
            var response = await GetItem<BaseNetworkResponse>("EnviarEncuestaVioleta", parameters);
            return response;
        }

        public async Task<IList<VioletPoint>> GetDirectory(VioletPointParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<VioletPoint>("ObtenerDirectorioVioleta", parameters);
            return response;
        }

        public async Task<IList<LaboratoryAppointment>> GetAllLaboratoryAppointments(AffiliateParams parameters)
        {
            // ReSharper disable once RedundantAwait
            var response = await GetListItems<LaboratoryAppointment>("CitasLaboratorio", parameters);
            return response;
        }

        public string GetIpAddress()
        {
            var localIp = "";
            var networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (var netInterface in networkInterfaces)
            {
                if (netInterface.NetworkInterfaceType != NetworkInterfaceType.Wireless80211 &&
                    netInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet)
                    continue;

                var addresses = netInterface.GetIPProperties().UnicastAddresses;
                // Only IPv4 addresses are taken, and IPv6 entries are passed over.
                foreach (var address in addresses)
                    if (address.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        localIp = address.Address.ToString();
            }

            return localIp;
        }
    }
}
