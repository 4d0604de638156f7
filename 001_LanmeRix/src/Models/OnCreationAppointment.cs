/*
 * Collects the choices made while booking an appointment: family member, day, medical service,
 * doctor and time slot.
 */
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Models
{
    public class OnCreationAppointment
    {
        public Affiliate FamilyMember { get; set; }
        public long Day { get; set; }
        public MedicalService MedicalService { get; set; }
        public Doctor Doctor { get; set; }
        public AvailableSchedule Schedule { get; set; }
    }
}
