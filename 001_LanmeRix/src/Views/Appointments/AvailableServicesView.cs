/*
 * Shows available medical services as a list page with single-line text rows. The rows come from a
 * view model resolved from the container and wrapped for binding MedicalService items.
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
    public class AvailableServicesView : ListPage
    {
        
        public AvailableServicesView(OnCreationAppointment onCreationAppointment)
        {
            SetItemTemplate(typeof(SingleLineTextViewCell));
            var vm = AppContainer.Container.Locate<AvailableServicesViewModel>();
            // The caller's callback is stored on the view model before that view model is wrapped
            // and bound.
            vm.OnCreationAppointment = onCreationAppointment;
            BindingContext = new ListViewModel<MedicalService>(vm);
        }
    }
}
