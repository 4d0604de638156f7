/*
 * Shows BodyMassIndex records as a list, one BodyMassEntryViewCell per row, fed by a
 * BodyMassHistoryViewModel resolved from the app container.
 */
using LanmeRix.Database.Tables;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.YourHealthMenu;
using LanmeRix.Views.Generics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourHealthMenu
{
    public class BodyMassHistoryView : ListPage<BodyMassIndex, BodyMassEntryViewCell>
    {
		public BodyMassHistoryView()
        {
            SetItemTemplate(typeof(BodyMassEntryViewCell));
            // The history view model is wrapped in a generic list view model with AlwaysQueryItems
            // set, and that wrapper becomes the page's binding context.
            ListViewModel<BodyMassIndex> viewModel = new ListViewModel<BodyMassIndex>(AppContainer.Container.Locate<BodyMassHistoryViewModel>())
            {
                AlwaysQueryItems = true
			};

            BindingContext = viewModel;
        }
    }
}
