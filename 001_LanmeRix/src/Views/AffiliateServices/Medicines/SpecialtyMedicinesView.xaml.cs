/*
 * Builds a list page of specialty medicines for one affiliate, with each row drawn by
 * SpecialtyMedicineViewCell and no separators between rows.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.AffiliateServices.Medicines;
using LanmeRix.Views.Generics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.Medicines {
    public class SpecialtyMedicinesView : ListPage {
        public SpecialtyMedicinesView(Affiliate affiliate) : base() {
            SetItemTemplate(typeof(SpecialtyMedicineViewCell));

            SetSeparatorVisibility(SeparatorVisibility.None);

            // The view model is taken from the app container, given the affiliate, and only then
            // wrapped in a ListViewModel that becomes the page's binding context.
            var viewModel = AppContainer.Container.Locate<SpecialtyMedicinesViewModel>();
            viewModel.Affiliate = affiliate;
            this.BindingContext = new ListViewModel<SpecialtyMedicine>(viewModel);
        }
    }
}
