/*
 * Shows a laboratory affiliate's appointments as Next, Previous and Cancelled tabs bound to one
 * container-resolved view model. Each appearance returns to the first tab and reloads items.
 */
using System.CodeDom.Compiler;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.AffiliateServices.Laboratories.AllLaboratoryAppointments;
using LanmeRix.ViewModels.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Laboratory.AllAppointments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllLaboratoryAppointmentsView : PlatformSpecific.CustomTabbedPage
    {
        public AllLaboratoryAppointmentsView(Affiliate affiliate)
        {
            InitializeComponent();
            var viewModel = AppContainer.Container.Locate<AllLaboratoryAppointmentsViewModel>();
            viewModel.Affiliate = affiliate;
            // One template object serves all three lists, so changing the cell type changes every
            // tab.
            var template = new DataTemplate(typeof(LaboratoryAppointmentViewCell));
            Next.ItemTemplate = template;
            Previous.ItemTemplate = template;
            Cancelled.ItemTemplate = template;
            BindingContext = viewModel;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, including a return from another page, so the first tab is
            // shown again.
            CurrentPage = Children[0];
            (BindingContext as ILoadableItems)?.LoadItems();
        }

        /// <summary>
        /// Clearing the selection keeps a tapped row from staying highlighted.
        /// </summary>
        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }
    }
}
