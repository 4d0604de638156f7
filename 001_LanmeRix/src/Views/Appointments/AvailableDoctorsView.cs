/*
 * Shows available doctors as a list page whose rows use DoctorViewCell. The rows come from a view
 * model resolved from the container and wrapped for binding Doctor items.
 */
using LanmeRix.Models;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.Views.Generics;
using Xamarin.Forms;
using static LanmeRix.Views.Generics.BasePage;
using LanmeRix.ViewModels.Appointments;

namespace LanmeRix.Views.Appointments
{
    public class AvailableDoctorsView : ListPage
    {
        public AvailableDoctorsView(OnCreationAppointment onCreationAppointment)
        {
            SetItemTemplate(typeof(DoctorViewCell));
            var vm = AppContainer.Container.Locate<AvailableDoctorsViewModel>();
            // The caller's callback is stored on the view model before the list wrapper is built
            // and bound.
            vm.OnCreationAppointment = onCreationAppointment;
            BindingContext = new ListViewModel<Doctor>(vm);
        }
    }
}
