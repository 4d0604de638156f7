/*
 * Adds either an agenda appointment or a laboratory appointment to a calendar.
 */
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Calendar
{
    public interface ICalendarService
    {
        void AddAppointment(AgendaAppointment appointment);
        void AddLaboratoryAppointment(LaboratoryAppointment laboratoryAppointment);
    }
}
