using System.CodeDom.Compiler;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.AffiliateServices.Laboratories.AllLaboratoryAppointments;
using LanmeRix.ViewModels.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Laboratory.AllAppointments
{
    [XamlFilePath("Views/AffiliateServices/Laboratory/AllAppointments/AllLaboratoryAppointmentsView.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllLaboratoryAppointmentsView : PlatformSpecific.CustomTabbedPage
    {
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ListView Next;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ListView Previous;
        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private ListView Cancelled;

        public AllLaboratoryAppointmentsView(Affiliate affiliate)
        {
            InitializeComponent();
            var viewModel = AppContainer.Container.Locate<AllLaboratoryAppointmentsViewModel>();
            viewModel.Affiliate = affiliate;
            var template = new DataTemplate(typeof(LaboratoryAppointmentViewCell));
            Next.ItemTemplate = template;
            Previous.ItemTemplate = template;
            Cancelled.ItemTemplate = template;
            BindingContext = viewModel;
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CurrentPage = Children[0];
            (BindingContext as ILoadableItems)?.LoadItems();
        }

        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;
        }

        void __InitComponentRuntime()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(AllLaboratoryAppointmentsView));
            Next = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "Next");
            Previous = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "Previous");
            Cancelled = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>((global::Xamarin.Forms.Element)this, "Cancelled");
        }
    }
}
