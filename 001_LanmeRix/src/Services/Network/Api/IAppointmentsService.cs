/*
 * Remote calls for appointments: list family affiliates and existing appointments, list available
 * dates, doctors, schedules and medical services, check whether the service is available, and
 * create or cancel an appointment. Every call is asynchronous and takes a request-parameter
 * object; cancelling returns a plain string while creating returns a NewAppointment.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkRequests;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Services.Network.Api
{
    public interface IAppointmentsService
    {
        Task<IList<Affiliate>> GetFamilyAffiliates(AffiliateParams parameters);
        Task<IList<AgendaAppointment>> GetAllAppointments(AffiliateParams parameters);
        Task<IList<AvailableDate>> GetAvailableDates(AffiliateParams parameters);
        Task<IList<Doctor>> GetAvailableDoctors(DoctorParams parameters);
        Task<IList<AvailableSchedule>> GetAvailableSchedules(ScheduleParams parameters);
        Task<IList<MedicalService>> GetAvailableMedicalServices(ServicesParams parameters);
        Task<BaseNetworkResponse> IsServiceAvailable(AffiliateParams parameters);
        Task<string> CancelAppointment(CancelAppointmentParams parameters);
        Task<NewAppointment> CreateAppointment(CreateAppointmentParams parameters);
    }
}
