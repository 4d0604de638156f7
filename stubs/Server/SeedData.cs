// Small working replacement of the app's backend API (see README): its data, a fresh copy of the
// embedded seed.json per start. Dates there may be relative ("today", "today+3", "today-20 09:30",
// local time) so the data stays valid whenever it runs. Keys match the fields case-insensitively.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

#pragma warning disable CS0649 // The fields are filled by the JSON reader.

namespace LanmeRix.Server
{
    /// <summary>Everything the server knows: the seed tables plus what the app adds while it runs.</summary>
    internal class SeedData
    {
        public Config Config;
        public List<Clinic> Clinics;
        public List<Affiliate> Affiliates;
        public List<Account> Accounts;
        public List<Contact> Contacts;
        public List<MedicalService> MedicalServices;
        public List<Doctor> Doctors;
        public List<Assignment> Assignments;
        public List<Appointment> Appointments;
        public List<LabAppointment> LabAppointments;
        public List<Prescription> Prescriptions;
        public List<Hospitalization> Hospitalizations;
        public List<Disability> Disabilities;
        public List<JobPosition> JobPositions;
        public List<LoanTerm> LoanTerms;
        public List<Loan> Loans;
        public List<Catalog> Catalogs;
        public List<Publication> Publications;
        public List<MessageType> MessageTypes;
        public List<VioletPoint> VioletPoints;
        public List<JObject> Feedbacks = new List<JObject>(), Surveys = new List<JObject>();

        /// <summary>Reads a fresh copy of the embedded seed.json.</summary>
        public static SeedData Load()
        {
            using Stream stream = typeof(SeedData).Assembly.GetManifestResourceStream("LanmeRix.Server.seed.json");
            using var reader = new StreamReader(stream);
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            settings.Converters.Add(new RelativeDateConverter());
            return JsonConvert.DeserializeObject<SeedData>(reader.ReadToEnd(), settings);
        }
    }

    /// <summary>Reads "today[+-N][ HH:mm]" relative to today, anything else as a plain date.</summary>
    internal class RelativeDateConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type type) => type == typeof(DateTime) || type == typeof(DateTime?);

        public override object ReadJson(JsonReader reader, Type type, object existing, JsonSerializer serializer)
        {
            if (!(reader.Value is string text) || text == "")
                return null;
            if (!text.StartsWith("today", StringComparison.Ordinal))
                return DateTime.Parse(text, CultureInfo.InvariantCulture);
            string[] parts = text.Substring(5).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int next = 0;
            DateTime day = DateTime.Today;
            if (parts.Length > 0 && (parts[0][0] == '+' || parts[0][0] == '-'))
                day = day.AddDays(int.Parse(parts[next++], CultureInfo.InvariantCulture));
            return parts.Length > next ? day + TimeSpan.Parse(parts[next], CultureInfo.InvariantCulture) : day;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            throw new NotSupportedException();
    }

    internal class Config { public string ApiKey; public int BookingDays, MaxFailedLogins, FirstFolio; }

    internal class Clinic
    {
        public int IdUnidad, Estado;
        public string Nombre, Responsable, Domicilio, HorarioVisitas;
        public double Latitud, Longitud;
        public byte[] Foto;
        public List<ClinicService> Servicios = new List<ClinicService>();
    }

    /// <summary>A line of a clinic's phone and hours directory, sent to the app as it is.</summary>
    internal class ClinicService { public string Descripcion, Horario, Telefono, Marcacion; }

    /// <summary>A titular (Titular null) or a member of the titular's family.</summary>
    internal class Affiliate
    {
        public int NumAfiliacion, IdUnidad;
        public int? Titular;
        public string Nombre, Paterno, Materno, Sexo, NumSerie;
        public DateTime FechaNac;
        public long Grupo;
        public byte[] Imagen;

        public string FullName => Nombre + " " + Paterno + " " + Materno;

        public int Age => AgeOf(FechaNac);

        /// <summary>Whole years from a birth date to today.</summary>
        public static int AgeOf(DateTime birth)
        {
            int age = DateTime.Today.Year - birth.Year;
            return birth.Date > DateTime.Today.AddYears(-age) ? age - 1 : age;
        }
    }

    /// <summary>An app account; Status is "active", "pending" (not activated yet) or "disabled".</summary>
    internal class Account
    {
        public int NumAfiliacion, FailedLogins;
        public string Password, Email, Telefono, Status, ActivationToken, FirebaseToken;
    }

    internal class Contact
    {
        public int NumAfi;
        public string Nombre, Telefono, Email;
        public DateTime FechaHora;
        public DateTime? FechaHoraConfirmo;
    }

    internal class MedicalService { public long CveServicio; public string Nombre, Sexo; public int EdadMin, EdadMax; }

    internal class Doctor
    {
        public int NoEmp;
        public string Nombre, Paterno, Materno;

        public string FullName => Nombre + " " + Paterno + " " + Materno;
    }

    /// <summary>A doctor's working hours for one service at one clinic (Dias: 0 = Sunday).</summary>
    internal class Assignment
    {
        public long CveServXMed, CveServicio;
        public int NoEmp, IdUnidad, Minutos;
        public string Turno;
        public List<int> Dias;
        public TimeSpan HoraIni, HoraFin;
    }

    /// <summary>Estado: "Activa", "Asistio", "Inasistencia" or "Cancelada".</summary>
    internal class Appointment
    {
        public int CveCita, NumAfi;
        public long CveServXMed, NumConsulta;
        public DateTime Fecha;
        public string Estado, Ip;
        public bool Asistio;
        public DateTime? CanceladaEn;
    }

    internal class LabAppointment { public string Agenda, Notas; public int NumAfi, IdUnidad, Estado; public DateTime Fecha; }

    internal class Prescription
    {
        public int CveReceta, UnidadOri, NumAfi, NoEmp;
        public long CveServicio;
        public DateTime Fecha;
        public List<MedicineLine> Lineas;
    }

    /// <summary>A prescribed medicine; specialty ones have CveArticulo and are dispensed in parts.</summary>
    internal class MedicineLine { public string Nombre, Dosis, Indicaciones, CveArticulo; public int Cantidad, Surtida; }

    internal class Hospitalization
    {
        public int NumAfi, IdUnidad;
        public string NumCama, Ubicacion, MedicoResponsable, Estado, Observaciones;
        public DateTime FechaModif;
    }

    /// <summary>A sick leave; Cancelada is an "S"/"N" flag.</summary>
    internal class Disability
    {
        public int CveIncap, NumAfi, UnidadOri, NoEmp, CveServ;
        public short Dias;
        public string NumIncap, Diagnostico, TipoIncap, TipoEnf, Cancelada, Empleo, SelloDigital;
        public DateTime FechaIni;

        public DateTime FechaFin => FechaIni.AddDays(Dias - 1);
    }

    internal class JobPosition { public int NumAfi, CveDepend; public string Plaza, CveConvenio, RelacionLaboral, Dependencia; }

    /// <summary>Loan terms of an agreement (convenio); rates are fractions.</summary>
    internal class LoanTerm
    {
        public string CveConvenio;
        public int PeriodosGracia, Plazos;
        public decimal Interes, InteresApertura, InteresFondoGarantia;
    }

    internal class Loan
    {
        public int NumAfi, Plazos, DiasPeriodo;
        public string Plaza;
        public DateTime FechaInicio;
        public double Pagare, Cheque, PagoPeriodo;
    }

    internal class Catalog { public int IdCatalogo, IdCatalogoSup, Estado; public string Valor; public byte[] Icono; }

    /// <summary>A news post with its two images (header, content); the last fields say whom it is for.</summary>
    internal class Publication
    {
        public int IdPublicacion, IdCatTipo, IdCatCategoria, Estado;
        public bool Aprobada;
        public string Titulo, Contenido;
        public byte[] Thumbnail, Encabezado, Imagen;
        public DateTime FechaHora;
        public string Sexo;
        public int? EdadMin, EdadMax;
        public double? ImcMin;
        public bool SoloHipertensos, SoloDiabeticos;
    }

    /// <summary>Sent to the app as it is.</summary>
    internal class MessageType { public int Key; public string Value; }

    /// <summary>Sent to the app as it is.</summary>
    internal class VioletPoint
    {
        public string Institucion, Direccion, Servicios, Telefonos, Marcaciones;
        public short Estado, Municipio;
    }
}
