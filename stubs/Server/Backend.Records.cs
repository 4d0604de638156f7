// Small working replacement of the app's backend API (see README): an affiliate's contact,
// prescriptions, hospital follow-up, lab appointments and sick leaves.
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LanmeRix.Server
{
    internal partial class Backend
    {
        // Short date formats of phones' cultures (the app sends ToShortDateString()).
        private static readonly string[] DateFormats = { "d/M/yyyy", "M/d/yyyy", "yyyy-MM-dd", "d-M-yyyy", "d.M.yyyy", "yyyy/M/d" };

        private Contact FindContact(Affiliate member) => _data.Contacts.FirstOrDefault(c => c.NumAfi == member?.NumAfiliacion);

        /// <summary>The contact is missing or was last confirmed more than 3 months ago.</summary>
        private bool NeedsConfirmation(Affiliate member)
        {
            Contact c = FindContact(member);
            return c == null || (c.FechaHoraConfirmo ?? c.FechaHora) < DateTime.Now.AddMonths(-3);
        }

        private object GetContact(JObject request)
        {
            Contact c = FindContact(Member(request));
            if (c == null)
                return Fail("No se encontró un contacto registrado.");
            return Item(new
            {
                NOMBRE = c.Nombre, TELEFONO = c.Telefono, EMAIL = c.Email, FECHAHORA = c.FechaHora, FECHAHORACONFIRMO = c.FechaHoraConfirmo,
            });
        }

        private object UpdateContact(JObject request)
        {
            Affiliate member = Member(request);
            string name = Text(request, "Nombre")?.Trim();
            long phone = Number(request, "Telefono");
            string email = Text(request, "Correo")?.Trim().ToLowerInvariant() ?? "";
            if (member == null || string.IsNullOrEmpty(name))
                return Fail(member == null ? "El número de afiliación no existe." : "Debes ingresar un nombre.");
            if (phone < 1000000)
                return Fail("Debes ingresar un número de teléfono válido.");
            if (email != "" && !email.Contains('@'))
                return Fail("Ingresa un correo electrónico válido.");
            Contact c = FindContact(member);
            if (c == null)
                _data.Contacts.Add(c = new Contact { NumAfi = member.NumAfiliacion });
            c.Nombre = name;
            c.Telefono = phone.ToString(CultureInfo.InvariantCulture);
            c.Email = email;
            c.FechaHoraConfirmo = c.FechaHora = DateTime.Now;
            return Done("Se actualizó la información de tu contacto.");
        }

        private object ConfirmContact(JObject request)
        {
            Contact c = FindContact(Member(request));
            if (c == null)
                return Fail("No tienes un contacto registrado, debes capturarlo.");
            c.FechaHoraConfirmo = DateTime.Now;
            return Done("Se confirmó la información de tu contacto.");
        }

        private object Prescriptions(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(_data.Prescriptions
                .Where(p => p.NumAfi == member?.NumAfiliacion)
                .OrderByDescending(p => p.Fecha)
                .Select(p => new
                {
                    p.CveReceta, p.Fecha, Medico = FindDoctor(p.NoEmp).FullName, Servicio = ServiceName(p.CveServicio), p.UnidadOri,
                }), "No se encontraron recetas médicas.");
        }

        private object Medicines(JObject request)
        {
            Prescription p = _data.Prescriptions.FirstOrDefault(
                x => x.CveReceta == Number(request, "IdReceta") && x.UnidadOri == Number(request, "UnidadOri"));
            return Rows(p?.Lineas.Select(l => new { l.Nombre, l.Dosis, l.Indicaciones }) ?? Enumerable.Empty<object>(),
                "No se encontraron los medicamentos de la receta.");
        }

        /// <summary>Specialty lines (with an article key) not fully dispensed.</summary>
        private object SpecialtyMedicines(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(_data.Prescriptions
                .Where(p => p.NumAfi == member?.NumAfiliacion)
                .OrderByDescending(p => p.Fecha)
                .SelectMany(p => p.Lineas.Where(l => l.CveArticulo != null && l.Cantidad > l.Surtida).Select(l => new
                {
                    p.CveReceta, Unidad_Ori = p.UnidadOri, p.NumAfi, NoReceta = p.UnidadOri + "-" + p.CveReceta, p.Fecha,
                    l.CveArticulo, NombreComer = l.Nombre, l.Dosis, l.Cantidad, CantPend = l.Cantidad - l.Surtida,
                    Estado = l.Surtida == 0 ? "Pendiente de surtir" : "Surtido parcial",
                })), "No tienes medicamentos pendientes de surtir.");
        }

        /// <summary>Items without Error or Mensaje.</summary>
        private object Hospitalizations(JObject request)
        {
            Affiliate member = Member(request);
            return _data.Hospitalizations
                .Where(h => h.NumAfi == member?.NumAfiliacion)
                .OrderByDescending(h => h.FechaModif)
                .Select(h => new
                {
                    NumAfiliacion = h.NumAfi, UnidadMedica = ClinicName(h.IdUnidad), Paciente = member.FullName, h.NumCama,
                    h.Ubicacion, h.MedicoResponsable, h.Estado, h.Observaciones, FechaHoraModif = Format(h.FechaModif, "dd/MM/yyyy HH:mm"),
                })
                .ToList();
        }

        /// <summary>Upcoming ones; the app parses HoraInicio_Muestras as a TimeSpan.</summary>
        private object LabAppointments(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(_data.LabAppointments
                .Where(l => l.NumAfi == member?.NumAfiliacion && l.Fecha >= DateTime.Today)
                .OrderByDescending(l => l.Fecha)
                .Select(l => new
                {
                    l.Agenda, l.NumAfi, member.Nombre, member.Paterno, member.Materno, Fecha = l.Fecha.Date, Unidad_Ori = l.IdUnidad,
                    Unidad_Ori_Desc = ClinicName(l.IdUnidad), HoraInicio_Muestras = Format(l.Fecha, "HH:mm"), l.Notas, l.Estado,
                }), "No tienes citas de laboratorio próximas.");
        }

        /// <summary>The format that reads the end as today gives the range, else the last 182 days.</summary>
        private static (DateTime From, DateTime To) RequestedRange(string start, string end)
        {
            foreach (string format in DateFormats)
                if (DateTime.TryParseExact(end, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime to)
                    && to == DateTime.Today
                    && DateTime.TryParseExact(start, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime from))
                    return (from, to);
            return (DateTime.Today.AddDays(-182), DateTime.Today);
        }

        /// <summary>Leaves not cancelled starting in the range; items without Error or Mensaje.</summary>
        private object Disabilities(JObject request)
        {
            Affiliate member = Member(request);
            var range = RequestedRange(Text(request, "FechaInicio"), Text(request, "FechaTermino"));
            return _data.Disabilities
                .Where(d => d.NumAfi == member?.NumAfiliacion && d.Cancelada != "S" && d.FechaIni >= range.From && d.FechaIni <= range.To)
                .OrderByDescending(d => d.FechaIni)
                .Select(d => new
                {
                    d.CveIncap, d.NumIncap, Unidad_Ori = d.UnidadOri, DiasIncap = d.Dias, FechaIncap = d.FechaIni,
                    FechaTermino = d.FechaFin, d.Diagnostico, d.Cancelada, NombreMed = FindDoctor(d.NoEmp)?.FullName,
                    Nombre = member.FullName, NomUMedica = ClinicName(d.UnidadOri),
                })
                .ToList();
        }

        private object Certificate(JObject request)
        {
            Affiliate member = Member(request);
            Disability d = _data.Disabilities.FirstOrDefault(x => x.CveIncap == Number(request, "ClaveIncapacidad"));
            if (d == null || d.NumAfi != member?.NumAfiliacion || d.UnidadOri != Number(request, "UnidadOrigen") || d.Cancelada == "S")
                return Fail("No fue posible generar la constancia de la incapacidad solicitada.");
            byte[] pdf = Pdf.Write("Constancia de incapacidad", new[]
            {
                $"Folio: {d.NumIncap}     Clave: {d.CveIncap}",
                $"Afiliado: {member.NumAfiliacion} - {member.FullName}",
                $"Unidad médica: {d.UnidadOri} - {ClinicName(d.UnidadOri)}",
                $"Servicio: {ServiceName(d.CveServ)}     Médico: {FindDoctor(d.NoEmp)?.FullName}",
                $"Empleo: {d.Empleo}",
                $"Diagnóstico: {d.Diagnostico}",
                $"Tipo de incapacidad: {d.TipoIncap}     Tipo de enfermedad: {d.TipoEnf}",
                $"Días autorizados: {d.Dias}, del {Format(d.FechaIni, "dd/MM/yyyy")} al {Format(d.FechaFin, "dd/MM/yyyy")}",
                "",
                $"Sello digital: {d.SelloDigital}",
                $"Documento generado el {Format(DateTime.Now, "dd/MM/yyyy 'a las' HH:mm")}",
            });
            return Item(new { Reporte = pdf });
        }
    }
}
