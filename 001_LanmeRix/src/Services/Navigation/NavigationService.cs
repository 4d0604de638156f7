/*
 * Wraps Xamarin.Forms navigation around the app's root page. The root is either a
 * MasterDetailPage, set by EnterMainMenu, whose Detail holds the working navigation stack, or a
 * plain NavigationPage, set by ExitMainMenu. Most methods cast MainPage to MasterDetailPage and
 * act on Detail.Navigation, so they only work after EnterMainMenu. PushAsync falls back to
 * replacing the root when no menu is shown. Alerts always go through whatever MainPage is current.
 */
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

using LanmeRix.Views.MainMenu;
using LanmeRix.Views.Authentication;
using LanmeRix.Views.AffiliateServices.Appointments.RequestAppointment;

namespace LanmeRix.Services.Navigation
{
    public class NavigationService : INavigationService
    {
        public async Task DisplayAlert(string title, string message, string ok)
        {
            await Application.Current.MainPage.DisplayAlert(title, message, ok);
        }

        public async Task<bool> DisplayAlert(string title, string message, string ok, string cancel)
        {
            var result = await Application.Current.MainPage.DisplayAlert(title, message, ok, cancel);
            return result;
        }

        public async Task PopAsync()
        {
            // Requires the main menu to be the root; otherwise the cast yields null and the next
            // line throws.
            var masterPage = Application.Current.MainPage as MasterDetailPage;
            await masterPage.Detail.Navigation.PopAsync();
        }

        public async Task PushAsync(Page page)
        {
            var masterPage = Application.Current.MainPage as MasterDetailPage;
            if(masterPage != null)
            {
                //Solamente agregamos la página si la página de encima no es la que provocó la navegación
                //Esto para evitar duplicados
                if (masterPage.Detail.Navigation.NavigationStack.Count == 0 || masterPage.Detail.Navigation.NavigationStack.Last().GetType() != page.GetType())
                {
                    await masterPage.Detail.Navigation.PushAsync(page);
                }
            }
            else
            {
                // Without a menu, as on the login flow set up by ExitMainMenu, the page replaces
                // the root instead of being pushed, so the previous page cannot be returned to.
                Application.Current.MainPage = new NavigationPage(page);
            }
        }

        public async Task GoToAvailableAppointmentsWhenNewAppointmentCreated()
        {
            var masterPage = Application.Current.MainPage as MasterDetailPage;
            // Expects a RequestAppointmentView somewhere on the detail stack. With [A,
            // RequestAppointmentView, B] it removes the request page and then pops B, leaving A on
            // top.
            var requestingNewAppointmentPage = masterPage.Detail.Navigation.NavigationStack.FirstOrDefault(p => p is RequestAppointmentView);
            masterPage.Detail.Navigation.RemovePage(requestingNewAppointmentPage);
            await PopAsync();
        }

        /// <summary>
        /// Contains no await, so the returned task is already complete. The new menu root drops any
        /// existing navigation stack.
        /// </summary>
        public async Task EnterMainMenu()
        {
            Application.Current.MainPage = new MainMenuMaster();
        }

        public async Task ExitMainMenu()
        {
            Application.Current.MainPage = new NavigationPage(new LoginView());
        }

        public void LockMasterView()
        {
            // Outside the main menu there is no master pane, so locking and unlocking silently do
            // nothing.
            var masterPage = Application.Current.MainPage as MasterDetailPage;
            if(masterPage != null)
            {
                masterPage.IsGestureEnabled = false;
            }
        }

        public void UnlockMasterView()
        {
            var masterPage = Application.Current.MainPage as MasterDetailPage;
            if (masterPage != null)
            {
                masterPage.IsGestureEnabled = true;
            }
        }

        public void PushPageBefore(Page push, Page before)
        {
            var masterPage = Application.Current.MainPage as MasterDetailPage;
            if (masterPage != null)
            {
                var detailStack = masterPage.Detail.Navigation;
                // The before page must already be in the detail stack; the inserted page then sits
                // directly beneath it.
                detailStack.InsertPageBefore(push, before);
            }
        }
    }
}
