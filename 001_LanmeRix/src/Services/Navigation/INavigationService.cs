/*
 * Page navigation abstraction: push and pop pages, show alerts with one or two buttons, enter or
 * leave the main menu, lock or unlock the master view, and insert a page before another.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LanmeRix.Services.Navigation
{
    public interface INavigationService
    {
        Task PushAsync(Page page);
        Task PopAsync();
        Task GoToAvailableAppointmentsWhenNewAppointmentCreated();
        Task DisplayAlert(string title, string message, string ok);
        Task<bool> DisplayAlert(string title, string message, string ok, string cancel);
        Task EnterMainMenu();
        Task ExitMainMenu();
        void LockMasterView();
        void UnlockMasterView();
        void PushPageBefore(Page push, Page before);
    }
}
