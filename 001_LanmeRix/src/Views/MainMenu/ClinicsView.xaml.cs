/*
 * Builds the clinics list page: rows use a single-line small-icon cell, and the page binds to a
 * ListViewModel<LClinic> built from a located ClinicsViewModel.
 */
using System.Runtime.CompilerServices;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.Generics;
using Xamarin.Forms;

namespace LanmeRix.Views.MainMenu
{
    public class ClinicsView : ListPage
    {
        public ClinicsView()
        {
            SetItemTemplate(typeof(SingleLineSmallIconViewCell));

            var vm = AppContainer.Container.Locate<ClinicsViewModel>();
            // The page binds to this wrapper, not to ClinicsViewModel directly.
            BindingContext = new ListViewModel<LClinic>(vm);
        }
    }
}
