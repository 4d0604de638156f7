// Small working replacement of the app's backend API (see README): medical appointments. Free slots
// are a doctor's working hours less "Activa" appointments and past times (ticks: local time).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace LanmeRix.Server
{
    internal partial class Backend
    {
        private const string Booked = "Activa", Cancelled = "Cancelada", Missed = "Inasistencia";

        private Assignment FindAssignment(long cve) => _data.Assignments.FirstOrDefault(a => a.CveServXMed == cve);

        private IEnumerable<Assignment> ClinicAssignments(Affiliate member) =>
            _data.Assignments.Where(a => a.IdUnidad == member.IdUnidad);

        private static DateTime TimeOf(long ticks) =>
            ticks > 0 && ticks <= DateTime.MaxValue.Ticks ? new DateTime(ticks) : DateTime.MinValue;

        /// <summary>A doctor's slots that day; slot i is NumConsulta i + 1.</summary>
        private static List<DateTime> SlotTimes(Assignment a, DateTime day)
        {
            var times = new List<DateTime>();
            TimeSpan step = TimeSpan.FromMinutes(a.Minutos);
            if (a.Dias.Contains((int)day.DayOfWeek))
                for (TimeSpan t = a.HoraIni; t + step <= a.HoraFin; t += step)
                    times.Add(day.Date + t);
            return times;
        }

        /// <summary>The slots of a day in the booking window that are neither past nor taken.</summary>
        private List<(long Number, DateTime Time)> FreeSlots(Assignment a, DateTime day)
        {
            if (day < DateTime.Today || day >= DateTime.Today.AddDays(_data.Config.BookingDays))
                return new List<(long Number, DateTime Time)>();
            return SlotTimes(a, day)
                .Select((time, i) => (Number: i + 1L, Time: time))
                .Where(s => s.Time > DateTime.Now
                    && !_data.Appointments.Any(c => c.Estado == Booked && c.CveServXMed == a.CveServXMed && c.Fecha == s.Time))
                .ToList();
        }

        /// <summary>Moves seed appointments to their doctor's working days and NumConsulta times.</summary>
        private void PlaceSeedAppointments()
        {
            foreach (Appointment c in _data.Appointments)
            {
                Assignment a = FindAssignment(c.CveServXMed);
                DateTime day = c.Fecha.Date;
                while (!a.Dias.Contains((int)day.DayOfWeek))
                    day = day.AddDays(day < DateTime.Today ? -1 : 1);
                c.Fecha = SlotTimes(a, day)[(int)c.NumConsulta - 1];
            }
        }

        /// <summary>A past "Activa" appointment becomes "Asistio" or "Inasistencia".</summary>
        private void SettlePast()
        {
            foreach (Appointment c in _data.Appointments.Where(c => c.Estado == Booked && c.Fecha < DateTime.Now))
                c.Estado = c.Asistio ? "Asistio" : Missed;
        }

        private string BookingBlock(int numAfi)
        {
            SettlePast();
            DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            if (_data.Appointments.Count(c => c.NumAfi == numAfi && c.Estado == Cancelled && c.CanceladaEn >= monday) >= 2)
                return "Cancelaste 2 o más citas esta semana, no puedes agendar citas por este medio hasta la próxima semana.";
            if (_data.Appointments.Count(c => c.NumAfi == numAfi && c.Estado == Missed && c.Fecha >= DateTime.Today.AddDays(-30)) >= 2)
                return "Tienes 2 o más inasistencias en los últimos 30 días, no puedes agendar citas por este medio.";
            return null;
        }

        private object Appointments(JObject request)
        {
            SettlePast();
            Affiliate member = Member(request);
            return Rows(_data.Appointments
                .Where(c => c.NumAfi == member?.NumAfiliacion)
                .OrderBy(c => c.Fecha)
                .Select(c => (c, a: FindAssignment(c.CveServXMed)))
                .Select(x => new
                {
                    x.c.CveCita, NombreUnidad = ClinicName(x.a.IdUnidad), NumAfiliacion = x.c.NumAfi, NombreAfiliado = member.FullName,
                    HoraCita = x.c.Fecha.Ticks, FechaCita = x.c.Fecha.Ticks, NombreMedico = FindDoctor(x.a.NoEmp).FullName,
                    x.c.Estado, Servicio = ServiceName(x.a.CveServicio),
                }), "No se han encontrado citas del paciente.");
        }

        private object ServiceAvailable(JObject request)
        {
            Affiliate member = Member(request);
            string block = member == null ? "El número de afiliación no existe." : BookingBlock(member.NumAfiliacion);
            return block == null ? Done(Ok) : Fail(block);
        }

        /// <summary>Services with doctors at the member's clinic, for that age and sex.</summary>
        private object Services(JObject request)
        {
            Affiliate member = Member(request);
            long age = Text(request, "Edad") != null ? Number(request, "Edad") : member?.Age ?? 0;
            string sex = Text(request, "Sexo") ?? member?.Sexo;
            return Rows(_data.MedicalServices
                .Where(s => member != null && ClinicAssignments(member).Any(a => a.CveServicio == s.CveServicio)
                    && age >= s.EdadMin && age <= s.EdadMax && (s.Sexo == null || SameText(s.Sexo, sex)))
                .Select(s => new { Servicio_Clave = s.CveServicio, Servicio = s.Nombre }), "No se encontraron servicios disponibles.");
        }

        private object Dates(JObject request)
        {
            Affiliate member = Member(request);
            return Rows(Enumerable.Range(0, _data.Config.BookingDays)
                .Select(d => DateTime.Today.AddDays(d))
                .Where(day => member != null && ClinicAssignments(member).Any(a => FreeSlots(a, day).Count > 0))
                .Select(day => new { Date = day }), "No se encontraron fechas disponibles.");
        }

        private object Doctors(JObject request)
        {
            Affiliate member = Member(request);
            long service = Number(request, "CveServicio");
            DateTime day = TimeOf(Number(request, "TicksFechaCita")).Date;
            return Rows((member == null ? Enumerable.Empty<Assignment>() : ClinicAssignments(member))
                .Where(a => a.CveServicio == service && FreeSlots(a, day).Count > 0)
                .Select(a => (a, d: FindDoctor(a.NoEmp)))
                .Select(x => new
                {
                    CVESERVXMED = x.a.CveServXMed, turno = x.a.Turno, SERVICIO = ServiceName(service), NOMBRE = x.d.Nombre,
                    PATERNO = x.d.Paterno, MATERNO = x.d.Materno,
                }), "No se encontraron médicos disponibles.");
        }

        private object Schedules(JObject request)
        {
            Affiliate member = Member(request);
            Assignment a = FindAssignment(Number(request, "CveServXMed"));
            bool valid = member != null && a != null && a.IdUnidad == member.IdUnidad;
            return Rows((valid ? FreeSlots(a, TimeOf(Number(request, "TicksFechaCita")).Date) : new List<(long Number, DateTime Time)>())
                .Select(s => new { s.Time.Ticks, NumConsulta = s.Number, Hora = Format(s.Time, "HH:mm") }),
                "No se encontraron horarios disponibles.");
        }

        private object CreateAppointment(JObject request)
        {
            Affiliate member = Member(request);
            Assignment a = FindAssignment(Number(request, "CveServXMed"));
            long service = Number(request, "CveServicio"), number = Number(request, "NumConsulta");
            DateTime when = TimeOf(Number(request, "TicksFechaCita"));
            List<DateTime> times = a == null ? new List<DateTime>() : SlotTimes(a, when.Date);
            string block = member == null ? "El número de afiliación no existe." : BookingBlock(member.NumAfiliacion);
            if (block != null)
                return Fail(block);
            if (a == null || a.IdUnidad != member.IdUnidad || a.CveServicio != service)
                return Fail("El médico seleccionado no ofrece ese servicio en tu unidad médica.");
            if (number < 1 || number > times.Count || times[(int)number - 1] != when)
                return Fail("El horario solicitado no corresponde a la agenda del médico.");
            if (!FreeSlots(a, when.Date).Any(s => s.Number == number))
                return Fail("El horario seleccionado ya no está disponible, elige otro.");
            if (_data.Appointments.Any(c => c.NumAfi == member.NumAfiliacion && c.Estado == Booked
                    && c.Fecha.Date == when.Date && FindAssignment(c.CveServXMed).CveServicio == service))
                return Fail("Ya tienes una cita activa de ese servicio para ese día.");
            var appointment = new Appointment
            {
                CveCita = _data.Appointments.Select(c => c.CveCita).DefaultIfEmpty(0).Max() + 1, NumAfi = member.NumAfiliacion,
                CveServXMed = a.CveServXMed, Fecha = when, NumConsulta = number, Estado = Booked,
            };
            _data.Appointments.Add(appointment);
            return Item(new
            {
                NombreMedico = FindDoctor(a.NoEmp).FullName, NombrePaciente = member.FullName, TicksHoraCita = when.Ticks,
                member.NumAfiliacion, CveServicio = service, appointment.CveCita,
            });
        }

        /// <summary>Answers a JSON string, on success and on failure.</summary>
        private object CancelAppointment(JObject request)
        {
            SettlePast();
            Affiliate member = Member(request);
            Appointment c = _data.Appointments.FirstOrDefault(x => x.CveCita == Number(request, "CveCita"));
            if (c == null || c.NumAfi != member?.NumAfiliacion)
                return c == null ? "No se encontró la cita." : "La cita no pertenece al afiliado.";
            if (c.Estado != Booked)
                return "La cita ya no está activa, no es posible cancelarla.";
            c.Estado = Cancelled;
            c.CanceladaEn = DateTime.Now;
            c.Ip = Text(request, "IP");
            return "La cita ha sido cancelada.";
        }
    }
}
