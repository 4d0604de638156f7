/*
 * Shows the given VioletPoint list as single-line avatar cells, passing the points and municipio
 * to a container-resolved view model that a generic list view model wraps.
 */
using System.Collections.Generic;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.AffiliateServices.VioletPoint;
using LanmeRix.Views.Generics;

namespace LanmeRix.Views.AffiliateServices.VioletPoint
{
	public class VioletDirectoryView : ListPage
	{
		public VioletDirectoryView(IList<Models.NetworkResponses.VioletPoint> violetPoints, int municipio)
		{
			SetItemTemplate(typeof(SingleLineAvatarViewCell));
			var viewModel = AppContainer.Container.Locate<VioletDirectoryViewModel>();
			viewModel.violetPoints = violetPoints;
			viewModel.Municipio = municipio;
			// Set after both assignments, so the wrapper receives an already filled view model.
			BindingContext = new ListViewModel<Models.NetworkResponses.VioletPoint>(viewModel);
		}
	}
}
