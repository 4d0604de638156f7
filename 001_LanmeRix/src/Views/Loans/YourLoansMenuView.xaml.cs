/*
 * Lists loan menu rows in single-line small-icon cells, wrapping the container's loans menu view
 * model in a generic list view model for binding.
 */
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Loans;
using LanmeRix.Views.Generics;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Loans
{
    public class YourLoansMenuView : ListPage
    {
        public YourLoansMenuView()
        {
            SetItemTemplate(typeof(SingleLineSmallIconViewCell));
            var viewModel = AppContainer.Container.Locate<YourLoansMenuViewModel>();
            BindingContext = new ListViewModel<Models.Lists.MenuRow>(viewModel);
        }
    }
}
