/*
 * Shows available appointment dates as a list page with single-line text rows. The rows come from
 * a view model resolved from the container and wrapped for list binding.
 */
using LanmeRix.Models;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Appointments;
using LanmeRix.Views.Generics;
using Xamarin.Forms;
using static LanmeRix.Views.Generics.BasePage;

namespace LanmeRix.Views.Appointments
{
    public class AvailableDatesView : ListPage
    {
        public AvailableDatesView(OnCreationAppointment onCreationAppointment)
        {
            SetItemTemplate(typeof(SingleLineTextViewCell));
            var vm = AppContainer.Container.Locate<AvailableDatesViewModel>();
            // The caller's callback is stored on the view model before that view model is wrapped
            // and bound.
            vm.OnCreationAppointment = onCreationAppointment;
            BindingContext = new ListViewModel<AvailableDate>(vm);
        }
    }
}
