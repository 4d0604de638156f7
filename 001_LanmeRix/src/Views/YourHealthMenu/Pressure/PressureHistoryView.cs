/*
 * Shows pressure history as a list page, wrapping a container-resolved history view model in a
 * generic list view model that becomes the binding context.
 */
using LanmeRix.Database.Tables;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.YourHealthMenu;
using LanmeRix.Views.Generics;

namespace LanmeRix.Views.YourHealthMenu.Pressure
{
    public class PressureHistoryView : ListPage
    {
        public PressureHistoryView()
        {
            SetItemTemplate(typeof(PressureEntryViewCell));

            PressureHistoryViewModel pressureHistoryViewModel = AppContainer.Container.Locate<PressureHistoryViewModel>();

            // The qualified type name is needed because inside this namespace a bare Pressure
            // resolves to the enclosing Pressure namespace, not the table type.
            ListViewModel<Database.Tables.Pressure> pressureHistoryListViewModel = new ListViewModel<Database.Tables.Pressure>(pressureHistoryViewModel);
            pressureHistoryListViewModel.AlwaysQueryItems = true;

            BindingContext = pressureHistoryListViewModel;
        }
    }
}
