/*
 * Shows step-count history as a list page whose rows use StepEntryViewCell, bound to a view model
 * located from the app container.
 */
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.YourHealthMenu;
using LanmeRix.Views.Generics;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    public class StepCounterHistoryView : ListPage
    {

        public StepCounterHistoryView()
        {
            SetItemTemplate(typeof(StepEntryViewCell));
            var vm = AppContainer.Container.Locate<StepCounterHistoryViewModel>();
            // Wraps the located history view model in a generic list view model typed to StepEntry
            // rows.
            BindingContext = new ListViewModel<Database.Tables.StepEntry>(vm);
        }
    }
}
