/*
 * Shows one affiliate's appointments as a tabbed page of three lists that share a single cell
 * template, bound to a view model resolved from the container. Each time the page appears it
 * returns to the first tab and asks the view model to load its items. The refresh button starts
 * the same load.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.Appointments;
using LanmeRix.ViewModels.Contracts;
using LanmeRix.Views.PlatformSpecific;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Appointments
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllAppointmentsView : CustomTabbedPage
    {
        double limite;

        public AllAppointmentsView(Affiliate affiliate)
        {
            InitializeComponent();

            var viewModel = AppContainer.Container.Locate<AllAppointmentsViewModel>();
            viewModel.Affiliate = affiliate;
            // One template instance serves all three lists, so a change to the cell layout shows
            // in every tab.
            var template = new DataTemplate(typeof(AppointmentViewCell));
            Next.ItemTemplate = template;
            Previous.ItemTemplate = template;
            Cancelled.ItemTemplate = template;
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Switching back to the first tab before loading means the page opens on that tab each
            // time it appears.
            CurrentPage = Children[0];
            (BindingContext as ILoadableItems)?.LoadItems();
        }

        /// <summary>
        /// Clearing the selection leaves no row highlighted after a tap.
        /// </summary>
        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }

        private void BtnRefresh_Clicked(object sender, EventArgs e) => (BindingContext as ILoadableItems)?.LoadItems();
    }
}
