// Small working replacement of the app's backend API (see README): the endpoint table and shared
// helpers. Requests come one at a time, so no locks; mails are printed to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LanmeRix.Server
{
    /// <summary>Answers each endpoint that the app's NetworkService calls, from one copy of the seed data.</summary>
    internal partial class Backend
    {
        private const string Ok = "OK";
        private readonly SeedData _data;
        private readonly string _baseUrl;

        /// <param name="data">A fresh copy of the seed data.</param>
        /// <param name="baseUrl">Where the server answers, for the links in printed mails.</param>
        public Backend(SeedData data, string baseUrl)
        {
            _data = data;
            _baseUrl = baseUrl;
            PlaceSeedAppointments();
            Routes = new Dictionary<string, Func<JObject, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["Login"] = Login, ["RecuperarPassword"] = RecoverPassword, ["CambiarPassword"] = ChangePassword,
                ["RegistrarUsuario"] = Register, ["SolicitarActivacion"] = RequestActivation,
                ["ReactivarCuenta"] = Reactivate, ["GuardarTokenFirebase"] = SaveFirebaseToken,
                ["NucleoFamiliar"] = Family, ["Citas"] = Appointments, ["ServicioCitasDisponible"] = ServiceAvailable,
                ["Servicios"] = Services, ["Fechas"] = Dates, ["Medicos"] = Doctors, ["Horarios"] = Schedules,
                ["Cita"] = CreateAppointment, ["CancelarCita"] = CancelAppointment,
                ["Unidades"] = Clinics, ["FichaUnidad"] = ClinicCard, ["Catalogo"] = Catalogs,
                ["Publicaciones"] = Publications, ["ImagenPublicacion"] = PublicationImage,
                ["Contacto"] = GetContact, ["ActualizarContacto"] = UpdateContact, ["ConfirmarContacto"] = ConfirmContact,
                ["RecetasMedicas"] = Prescriptions, ["Medicamentos"] = Medicines,
                ["MedicamentosEspecializados"] = SpecialtyMedicines, ["Seguimiento"] = Hospitalizations,
                ["CitasLaboratorio"] = LabAppointments, ["ConsultarIncapacidades"] = Disabilities,
                ["GenerarConstanciaIncapacidad"] = Certificate, ["PlazasTrabajo"] = JobPositions, ["PrestamoActual"] = Loans,
                ["TiposMensajePAD"] = MessageTypes, ["SeguimientoPAD"] = SendFeedback,
                ["EnviarEncuestaVioleta"] = SendSurvey, ["ObtenerDirectorioVioleta"] = VioletPoints,
            };
        }

        /// <summary>Endpoint name (the last part of the URL) to the method that answers it.</summary>
        public Dictionary<string, Func<JObject, object>> Routes { get; }

        /// <summary>The key every request must carry.</summary>
        public string ApiKey => _data.Config.ApiKey;

        private static string Text(JObject request, string name)
        {
            JToken token = request.GetValue(name, StringComparison.OrdinalIgnoreCase);
            return token == null || token.Type == JTokenType.Null ? null : (string)token;
        }

        private static long Number(JObject request, string name) =>
            long.TryParse(Text(request, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : 0;

        private static double Real(JObject request, string name) =>
            double.TryParse(Text(request, name), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;

        private Affiliate FindAffiliate(long number) => _data.Affiliates.FirstOrDefault(a => a.NumAfiliacion == number);

        private Affiliate Member(JObject request) => FindAffiliate(Number(request, "NumAfiliacion"));

        private Account FindAccount(JObject request) =>
            _data.Accounts.FirstOrDefault(a => a.NumAfiliacion == Number(request, "NumAfiliacion"));

        private Clinic FindClinic(long id) => _data.Clinics.FirstOrDefault(c => c.IdUnidad == id);

        private string ClinicName(long id) => FindClinic(id)?.Nombre ?? "";

        private Doctor FindDoctor(int noEmp) => _data.Doctors.FirstOrDefault(d => d.NoEmp == noEmp);

        private string ServiceName(long cve) => _data.MedicalServices.FirstOrDefault(s => s.CveServicio == cve)?.Nombre ?? "";

        private static bool SameText(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        private static string Format(DateTime time, string format) => time.ToString(format, CultureInfo.InvariantCulture);

        // BaseNetworkResponse answers; the app's Error defaults to true, so success must say false.
        private static object Fail(string message) => new { Error = true, Mensaje = message };

        private static object Done(string message) => new { Error = false, Mensaje = message };

        /// <summary>"Nothing found" for lists: the app checks the first item's Error.</summary>
        private static object[] None(string message) => new[] { Fail(message) };

        /// <summary>The fields given, plus Error false and Mensaje "OK".</summary>
        private static JObject Item(object fields)
        {
            var item = new JObject { ["Error"] = false, ["Mensaje"] = Ok };
            item.Merge(JObject.FromObject(fields));
            return item;
        }

        private static object Rows<T>(IEnumerable<T> rows, string none)
        {
            List<JObject> items = rows.Select(row => Item(row)).ToList();
            return items.Count > 0 ? items : None(none);
        }

        private static void Mail(string to, string subject, string body) =>
            Console.WriteLine($"[correo] Para: {to} | Asunto: {subject} | {body}");

        private static string NewPassword()
        {
            const string chars = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghjkmnpqrstuvwxyz23456789";
            return new string(Enumerable.Range(0, 8).Select(_ => chars[Random.Shared.Next(chars.Length)]).ToArray());
        }
    }
}
