/*
 * Sets up a list page that shows rows with SingleLineSmallIconViewCell, binding it to a
 * ListViewModel<MenuRow> that wraps the YourHealthViewModel taken from AppContainer.
 */
using LanmeRix.Models.Lists;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.YourHealthMenu;
using LanmeRix.Views.Generics;
using Xamarin.Forms;


namespace LanmeRix.Views.YourHealthMenu
{
    public class YourHealthView : ListPage
    {
        public YourHealthView()
        {
            SetItemTemplate(typeof(SingleLineSmallIconViewCell));

            var viewModel = AppContainer.Container.Locate<YourHealthViewModel>();
            BindingContext =
                new ListViewModel<MenuRow>(viewModel);
        }
    }
}
