/*
 * Drives the home screen of the app. Each tile tap checks and sets a shared in-menu flag, then
 * pushes one page through the navigation service. Several tiles open the same family page, each
 * with a different service item. Appearing clears the flag, unlocks the side menu and refreshes
 * the notification badge from the local notification table. Disappearing locks the side menu
 * again, so that menu can only be opened while this page is on screen.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Grace.DependencyInjection;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Enums;
using LanmeRix.Services.Badge;
using LanmeRix.Services.Navigation;
using LanmeRix.Services.Session;
using LanmeRix.Services.StepCounter;
using LanmeRix.Views.AffiliateServices.Disabilities;
using LanmeRix.Views.AffiliateServices.VioletPoint;
using LanmeRix.Views.Family;
using LanmeRix.Views.Loans;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.MainMenu.Notifications;
using LanmeRix.Views.PublicationsMenu;
using LanmeRix.Views.YourHealthMenu;
using Xamarin.Forms;

namespace LanmeRix.ViewModels.MainMenu
{
    public class MainMenuDetailViewModel : BaseViewModel
    {
        private readonly INavigationService _pageService;
        private readonly ISessionService _sessionService;
        private readonly IStepCounterHelper _stepCounterService;
        private readonly ITableHelper<Notification> _notifications;
        /// <summary>
        /// Guards against double taps: set when a tile is tapped and cleared only when this page
        /// appears again or the user declines the BMI prompt, so a second tap made while a page is
        /// being pushed is ignored.
        /// </summary>
        private bool _isInsideMenu;

        public ICommand OnAppearingCommand { get; }
        public ICommand OnDisappearingCommand { get; }
        public ICommand OnNewsClickedCommand { get; }
        public ICommand OnFeedbackClickedCommand { get; }
        public ICommand OnYourAppointmentsClickedCommand { get; }
        public ICommand OnVitalSignsClickedCommand { get; }
        public ICommand OnCredentialClickedCommand { get; }
        public ICommand OnClinicsClickedCommand { get; }
        public ICommand OnLoansClickedCommand { get; }
        public ICommand OnMedicinesClickedCommand { get; }
        public ICommand ShowNotificationsCommand { get; }
        public ICommand OnPrescriptionClickedCommand { get; }
        public ICommand OnDisabilitiesClickedCommand { get; }
        public ICommand OnVioletPointClickedCommand { get; }
        public ICommand OnClinicResultsClickedCommand { get; }

        /// <summary>
        /// Bound property, so the view can react while a navigation from this page is under way.
        /// </summary>
        public bool IsInsideMenu
        {
            get => _isInsideMenu;
            set => SetValue(ref _isInsideMenu, value);
        }

        private readonly int hour = System.DateTime.Now.Hour;

        private bool showNotification = true;
        
        /// <summary>
        /// Every command ignores its parameter and awaits one private handler; the tap handlers all
        /// share the same flag guard before navigating.
        /// </summary>
        public MainMenuDetailViewModel(INavigationService pageService,
                                       ISessionService sessionService,
                                       IStepCounterHelper stepCounter,
                                       ITableHelper<Notification> notifications)
        {
            _pageService = pageService;
            _sessionService = sessionService;
            _stepCounterService = stepCounter;
            OnAppearingCommand = new Command(async (vm) => await OnAppearing());
            OnDisappearingCommand = new Command((vm) => OnDisappearing());
            OnNewsClickedCommand = new Command(async (vm) => await OnNoticeCategoryTapped());
            OnFeedbackClickedCommand = new Command(async (vm) => await OnFeedbackTapped());
            OnVitalSignsClickedCommand = new Command(async (vm) => await OnVitalSignsTapped());
            OnClinicsClickedCommand = new Command(async (vm) => await OnClinicsTapped());
            OnYourAppointmentsClickedCommand = new Command(async (vm) => await OnYourAppointmentsTapped());
            OnCredentialClickedCommand = new Command(async (vm) => await OnCredentialTapped());
            OnLoansClickedCommand = new Command(async (vm) => await OnLoansTapped());
            ShowNotificationsCommand = new Command(async (vm) => await OnNotificationsTapped());
            OnPrescriptionClickedCommand = new Command(async (vm) => await OnPrescriptionTapped());
            OnDisabilitiesClickedCommand = new Command(async (vm) => await OnDisabilitiesTapped());
            OnMedicinesClickedCommand = new Command(async (vm) => await OnMedicinesTapped());
            OnVioletPointClickedCommand = new Command(async (vm) => await OnVioletPointTapped());
            OnClinicResultsClickedCommand = new Command(async (vm) => await OnClinicResultsTapped());
            _notifications = notifications;
        }

        /// <summary>
        /// Runs each time the page becomes visible, including after returning from any pushed page.
        /// That is what re-enables the tiles the tap handlers locked.
        /// </summary>
        private async Task OnAppearing()
        {
            IsInsideMenu = false;
            UnlockMasterView();
            await SetBadge();
        }

        /// <summary>
        /// The badge is attached to the first toolbar item of the home page on screen. If the page
        /// has no toolbar items, the counter is not updated at all.
        /// </summary>
        private async Task SetBadge()
        {
            // Walks from the current master-detail page to the root page of its detail navigation
            // stack, which is where the badge is drawn.
            var view = ((Application.Current.MainPage as MasterDetailPage)?.Detail as NavigationPage)?.RootPage;
            if (view.ToolbarItems.Count > 0)
            {
                // Waits half a second before reading notifications and drawing the badge.
                await Task.Delay(500);
                // Keeps only notifications whose status comes after Archived in the enum order;
                // the 99 is passed to GetItems as given.
                var notifications = _notifications.GetItems(99).Where(x => x.Status > NotificationState.Archived).ToList();
                // The counter is the number of Unread entries among those kept. For example, three
                // kept entries with two of them Unread give a badge of 2. Unread entries only
                // count if Unread sorts after Archived.
                var unread = notifications.Where(x => x.Status == NotificationState.Unread).Count();
                DependencyService.Get<IBadgeService>().SetBadgeCounter(unread);
                // The badge is attached to the first toolbar item, drawn red with white text.
                DependencyService.Get<IBadgeService>().SetBadge(view, view.ToolbarItems.First(), Color.Red, Color.White);
            }
        }
        
        /// <summary>
        /// Pairs with the unlock in OnAppearing, so the side menu stays locked while another page
        /// covers this one.
        /// </summary>
        private void OnDisappearing()
        {
           LockMasterView();
        }

        private async Task OnNoticeCategoryTapped()
        {
            // Returns early when a tile has already been tapped and this page has not appeared
            // again since; the same guard opens every tap handler below.
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await OnCategoryTapped(CatalogType.All);
        }

        private async Task OnFeedbackTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchFeedbackMenu();
        }

        private async Task OnVitalSignsTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourHealthMenu();
        }

        private async Task OnClinicsTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchClinicsView();
        }

        private async Task OnYourAppointmentsTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourFamilyView(YourServicesMenuItem.Appointments);
        }

        private async Task OnCredentialTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourFamilyView(YourServicesMenuItem.ElectronicCredential);
        }
        
        private async Task OnClinicResultsTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourFamilyView(YourServicesMenuItem.ClinicResults);
        }
        
        private async Task OnLoansTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourLoansMenu();
        }

        private async Task OnNotificationsTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchNotificationsView();
        }

        /// <summary>
        /// Publications need a BMI on record. With one, the catalog for the given type opens.
        /// Without one, the user is asked first, and a yes opens the BMI page instead of the
        /// catalog.
        /// </summary>
        private async Task OnCategoryTapped(CatalogType catalogType)
        {
            if (HasBmiBeenCalculated())
            {
                await LaunchPublicationCatalogsView( catalogType );
            }
            else
            {
                bool isCalculateBmiWanted = await WantToCalculateBmi();
                if (isCalculateBmiWanted)
                {
                    // The flag stays set here as well; it is cleared when the user comes back and
                    // this page appears again.
                    await LaunchBodyMassIndexView();
                }
                else
                {
                    // No page was pushed, so OnAppearing will not run to clear the flag. It is
                    // cleared here so the tiles work again.
                    IsInsideMenu = false;
                }
            }
        }

        private async Task OnDisabilitiesTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchDisabilitiesMenu();
        }
        
        private async Task OnPrescriptionTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourFamilyView(YourServicesMenuItem.MedicalPrescription);
        }

        private async Task OnMedicinesTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchYourFamilyView(YourServicesMenuItem.SpecializedMedicines);
        }
        
        private async Task OnVioletPointTapped()
        {
            if (IsInsideMenu) return;
            IsInsideMenu = true;
            await LaunchVioletPointView();
        }

        /// <summary>
        /// A BMI of zero or below counts as not yet calculated.
        /// </summary>
        private bool HasBmiBeenCalculated() => _sessionService.GetBMI() > 0;

        /// <summary>
        /// Resolves to true when the user picks the accept button ("Si") and false for "No".
        /// </summary>
        private async Task<bool> WantToCalculateBmi() => await _pageService.DisplayAlert("Debes calcular tu IMC antes de entrar a esta sección", "¿Quieres calcular tu IMC?", "Si", "No");

        /// <summary>
        /// Shows the step count in an alert only when the step counter reports itself available;
        /// otherwise nothing is shown.
        /// </summary>
        private async Task ShowSteps()
        {
            if (_stepCounterService.IsStepCounterAvailable())
            {
                await _pageService.DisplayAlert("Contador de pasos", $"Has caminado {_stepCounterService.GetSteps()} pasos", "ok");
            }
        }

        /// <summary>
        /// Each launcher pushes a new page instance, so no page state is carried over between
        /// visits.
        /// </summary>
        private async Task LaunchPublicationCatalogsView(CatalogType catalogType) => await _pageService.PushAsync(new SectionsView(catalogType));
        private async Task LaunchBodyMassIndexView() => await _pageService.PushAsync(new BodyMassView());
        private async Task LaunchYourHealthMenu() => await _pageService.PushAsync(new YourHealthView());
        private async Task LaunchClinicsView() => await _pageService.PushAsync(new ClinicsView());
        private async Task LaunchYourLoansMenu() => await _pageService.PushAsync(new YourLoansMenuView());
        private async Task LaunchYourFamilyView( YourServicesMenuItem serviceType) => await _pageService.PushAsync(new FamilyView(serviceType));
        private async Task LaunchNotificationsView() => await _pageService.PushAsync(new NotificationsView());
        private async Task LaunchFeedbackMenu() => await _pageService.PushAsync(new FeedbackView());
        private async Task LaunchDisabilitiesMenu() => await _pageService.PushAsync(new DisabilitiesView());
        private async Task LaunchVioletPointView() => await _pageService.PushAsync(new VioletPointView());
        /// <summary>
        /// Unlocking and locking the master view are delegated to the navigation service and called
        /// from the appearing and disappearing handlers.
        /// </summary>
        private void UnlockMasterView() => _pageService.UnlockMasterView();
        private void LockMasterView() => _pageService.LockMasterView();
    }
}
