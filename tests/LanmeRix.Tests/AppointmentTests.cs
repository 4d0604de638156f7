/*
 * Covers member appointments and laboratory appointments through their tabbed list pages and the
 * booking flow. OpenAppointments opens the list for a member and waits until it has loaded, and
 * Choose drives the booking pickers by index, then settles. Appointment times are tick values in
 * FechaCita and Ticks, turned into DateTime for comparison. Alerts, toasts, calendar intents and
 * server calls are checked as lines in Ui.Printed, and Forms.NextAlertAnswer sets the answer to
 * the next confirmation.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.AffiliateServices.Appointments.RequestAppointment;
using LanmeRix.ViewModels.AffiliateServices.Laboratories.AllLaboratoryAppointments;
using LanmeRix.ViewModels.Appointments;
using LanmeRix.Views.AffiliateServices.Appointments.RequestAppointment;
using LanmeRix.Views.Appointments;
using LanmeRix.Views.Laboratory.AllAppointments;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class AppointmentTests
    {
        /// <summary>Opens C1 for a member and waits for the three tabs.</summary>
        private static async Task<AllAppointmentsView> OpenAppointments(long member)
        {
            // The tile opens a member picker, and Pick chooses the member whose list is shown.
            Ui.TapTile("YourAppointments");
            await Ui.Pick(member);
            // The current screen is one tab, and its Parent is the tabbed AllAppointmentsView that
            // holds the view model.
            await Ui.WaitFor(() => Ui.Screen.Parent is AllAppointmentsView);
            var page = (AllAppointmentsView)Ui.Screen.Parent;
            // The Cancelled list getting an ItemsSource is the signal used that loading has
            // finished.
            await Ui.WaitFor(() => page.FindByName<ListView>("Cancelled").ItemsSource != null);
            return page;
        }

        [Fact]
        public async Task MyAppointmentsFillsTheTabsSetsAReminderAndCancels()
        {
            await Ui.LogIn();
            var page = await OpenAppointments(100001);
            var vm = (AllAppointmentsViewModel)page.BindingContext;
            // The seeded data for 100001 gives 2 next, 2 previous and 1 cancelled appointment.
            Assert.Equal((2, 2, 1), (vm.Next.Count, vm.Previous.Count, vm.Cancelled.Count));
            Assert.All(vm.Next, a => Assert.Equal("Activa", a.Estado));

            var next = page.FindByName<ListView>("Next");
            var first = vm.Next[0];
            // Tapping the reminder button on the first next card prints a calendar INSERT intent
            // with the member, time, clinic and doctor.
            Ui.TapCard(next, 0, "Crear Recordatorio");
            // FechaCita holds ticks, so new DateTime(ticks) gives the local time formatted as
            // HH:mm in the description.
            Assert.Contains("[intent] android.intent.action.INSERT content://com.android.calendar/events title=Recordatorio de cita médica para María López García, "
                + $"description=María López García tienes una cita a las {new DateTime(first.FechaCita.Value):HH:mm} en Clínica Hospital Mexicali con {first.NombreMedico}", Ui.Printed);
            // dtstart is one hour before the appointment in Unix milliseconds. For example, a
            // 10:00 appointment gives 09:00 local time, converted through DateTimeOffset.
            Assert.Contains($"dtstart={new DateTimeOffset(new DateTime(first.FechaCita.Value).AddHours(-1)).ToUnixTimeMilliseconds()},", Ui.Printed);

            // The confirmation is answered "Si" here, and the cancelled list grows from 1 to 2.
            Ui.TapCard(next, 0, "Cancelar Cita");
            await Ui.WaitFor(() => vm.Cancelled?.Count == 2);
            Assert.Contains("[alert] Cancelar cita: ¿Seguro que quieres cancelar esta cita? [Si/No] -> Si", Ui.Printed);
            // Printed alerts are one line, so the expected text joins the message with
            // CancellationNote and turns its line breaks into spaces.
            Assert.Contains(("[alert] Mensaje: La cita ha sido cancelada." + AllAppointmentsViewModel.CancellationNote).Replace('\n', ' ') + " [OK]", Ui.Printed);
            // The cancelled card is found by its CveCita, which moves from Next to Cancelled.
            Assert.Contains(vm.Cancelled, a => a.CveCita == first.CveCita);
            Assert.DoesNotContain(vm.Next, a => a.CveCita == first.CveCita);
        }

        /// <summary>Picks an item of a picker as a finger does and waits for the lists it fills.</summary>
        private static async Task Choose(int picker, int index)
        {
            // The picker is chosen by its place among all pickers on the screen; the test uses 0
            // for service, 1 for date and 2 for doctor.
            Ui.All<Picker>()[picker].SelectedIndex = index;
            // Settle lets the lists filled by this choice (dates, doctors, times) load before the
            // next step reads them.
            await Ui.Settle();
        }

        [Fact]
        public async Task RequestAppointmentBooksTheChosenSlotWhichIsNoLongerOffered()
        {
            await Ui.LogIn();
            await OpenAppointments(100001);
            Ui.Tap("Solicitar Cita");
            await Ui.WaitFor(() => Ui.Screen is RequestAppointmentView);
            var request = Ui.ViewModel<RequestAppointmentViewModel>();
            // Servicios loads after the page opens, so it is read only after settling.
            await Ui.Settle();
            Assert.Equal(new[] { "Medicina Familiar", "Ginecología" }, request.Servicios.Select(s => s.Servicio));

            // Gynaecology is seen Mondays, Wednesdays and Fridays only: no doctor on a Tuesday or Thursday.
            await Choose(0, 1);
            await Choose(1, request.Fechas.FindIndex(d => d.Date.DayOfWeek == DayOfWeek.Tuesday || d.Date.DayOfWeek == DayOfWeek.Thursday));
            Ui.Tap("Agendar Cita");
            // With no doctor for that day, the tap is refused with the message asking for all the
            // data.
            Assert.Equal("Debes seleccionar todos los datos, revisa si hay disponibilidad e intenta nuevamente.", request.ErrorMessage);

            // Family medicine on the last day offered, with the afternoon doctor, at the third time.
            await Choose(0, 0);
            // The last date offered, and the doctor found by NOMBRE in the Medicos list just
            // loaded.
            await Choose(1, request.Fechas.Count - 1);
            await Choose(2, request.Medicos.FindIndex(d => d.NOMBRE == "Jorge"));
            // The third time slot; its Ticks later identify the booked appointment.
            var slot = request.Horarios[2];
            // Selects the slot on the only CollectionView, as a tap would, then settles before
            // booking.
            Ui.Find<CollectionView>(c => true).SelectedItem = slot;
            await Ui.Settle();
            Ui.Tap("Agendar Cita");
            // Booking first shows a confirmation page; nothing is booked until "Confirmar y
            // Agendar".
            await Ui.WaitFor(() => Ui.Screen is NewAppointmentView);
            Ui.Tap("Confirmar y Agendar");

            await Ui.WaitFor(() => Ui.Screen.Parent is AllAppointmentsView && Ui.Printed.Contains("[alert] Cita creada: Su cita ha sido creada con éxito."));
            var appointments = Ui.ViewModel<AllAppointmentsViewModel>();
            // The new appointment is found in Next by FechaCita equal to the booked slot's ticks.
            await Ui.WaitFor(() => appointments.Next?.Any(a => a.FechaCita == slot.Ticks) == true);
            Assert.Equal("Jorge Salas Mena", appointments.Next.Single(a => a.FechaCita == slot.Ticks).NombreMedico);

            Ui.Tap("Solicitar Cita");
            await Ui.WaitFor(() => Ui.Screen is RequestAppointmentView);
            request = Ui.ViewModel<RequestAppointmentViewModel>();
            await Ui.Settle();
            // The service picker keeps its first item (index 0), so only the date and doctor are
            // chosen again.
            await Choose(1, request.Fechas.Count - 1);
            await Choose(2, request.Medicos.FindIndex(d => d.NOMBRE == "Jorge"));
            // The first slot still falls on the same day, so the day is still offered, but the
            // booked time is no longer among the slots.
            Assert.Equal(new DateTime(slot.Ticks).Date, new DateTime(request.Horarios[0].Ticks).Date);
            Assert.DoesNotContain(request.Horarios, h => h.Ticks == slot.Ticks);
        }

        [Fact]
        public async Task LaboratoryAppointmentsOpenFromTheirTileWithTheTabsAndAReminder()
        {
            await Ui.LogIn();
            Ui.TapTile("ClinicResults");
            await Ui.Pick(100001);
            await Ui.WaitFor(() => Ui.Screen.Parent is AllLaboratoryAppointmentsView);
            var page = (AllLaboratoryAppointmentsView)Ui.Screen.Parent;
            var vm = (AllLaboratoryAppointmentsViewModel)page.BindingContext;
            // IsCancelledEmpty being true and the Next list having an ItemsSource are the signs
            // used that the laboratory lists are loaded.
            await Ui.WaitFor(() => vm.IsCancelledEmpty && page.FindByName<ListView>("Next").ItemsSource != null);

            Assert.Equal("Química sanguínea", vm.Next.Single().Agenda);
            Assert.True(vm.IsPreviousEmpty);
            Ui.TapCard(page.FindByName<ListView>("Next"), 0, "Crear Recordatorio");
            Assert.Contains("[intent] android.intent.action.INSERT content://com.android.calendar/events title=Recordatorio de cita médica para María López García, "
                + "description=María López García Tienes toma de muestras para laboratorio. Hora de inicio de toma de muestras: 07:30 en la unidad médica: Clínica Hospital Mexicali.", Ui.Printed);
        }

        [Fact]
        public async Task CancellingAsksFirstAndTwoCancellationsInAWeekStopBooking()
        {
            await Ui.LogIn();
            var page = await OpenAppointments(100001);
            var vm = (AllAppointmentsViewModel)page.BindingContext;
            var next = page.FindByName<ListView>("Next");

            // The confirmation is answered No, and no CancelarCita call is printed.
            Forms.NextAlertAnswer = false;
            Ui.TapCard(next, 0, "Cancelar Cita");
            await Ui.Settle();
            Assert.DoesNotContain("CancelarCita", Ui.Printed);

            Ui.TapCard(next, 0, "Cancelar Cita");
            // This time the confirmation is answered yes, and Cancelled grows from 1 to 2, then to
            // 3 after the next tap.
            await Ui.WaitFor(() => vm.Cancelled?.Count == 2);
            Ui.TapCard(next, 0, "Cancelar Cita");
            await Ui.WaitFor(() => vm.Cancelled?.Count == 3);
            // Both next appointments are cancelled, so Next is empty and shows its none-found
            // text.
            Assert.True(vm.IsNextEmpty);
            Assert.Equal("No se encontraron citas próximas.", vm.NextMessage);

            // With two cancellations this week, the booking button only shows a toast and the list
            // page stays.
            Ui.Tap("Solicitar Cita");
            await Ui.Settle();
            Assert.Contains("[toast] Cancelaste 2 o más citas esta semana, no puedes agendar citas por este medio hasta la próxima semana.", Ui.Printed);
            Assert.IsType<AllAppointmentsView>(Ui.Screen.Parent);
        }

        [Fact]
        public async Task AMemberWithoutAppointmentsGetsTheNoneFoundTexts()
        {
            await Ui.LogIn("200001", "Jose2024");
            Ui.TapTile("YourAppointments");
            await Ui.Pick(200002);
            // Member 200002's contact is unconfirmed, so ContactView opens first; popping it
            // reaches the list.
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            await Ui.Screen.Navigation.PopAsync();
            await Ui.WaitFor(() => Ui.Screen.Parent is AllAppointmentsView);
            var vm = Ui.ViewModel<AllAppointmentsViewModel>();
            // CancelledMessage getting its text is the signal used that loading has finished; the
            // other two messages are checked after it.
            await Ui.WaitFor(() => vm.CancelledMessage == "No se encontraron citas canceladas.");

            Assert.Equal(("No se encontraron citas próximas.", "No se encontraron citas anteriores."), (vm.NextMessage, vm.PreviousMessage));
            Assert.True(vm.IsNextEmpty && vm.IsPreviousEmpty && vm.IsCancelledEmpty);
        }
    }
}
