/*
 * Code-behind for the notifications list: it binds a view model from the app container, starts
 * loading items each time the page appears, and hands taps and the remove and mark-as-read actions
 * to that view model. Loading goes through the ILoadableItems contract, whereas taps and actions
 * need the concrete NotificationViewModel.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu.Notifications
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationsView : ContentPage
	{
		/// <summary>
		/// The inbox view model is located from the container; items load on appearing.
		/// </summary>
		public NotificationsView()
		{
			InitializeComponent();
			BindingContext = AppContainer.Container.Locate<ViewModels.MainMenu.Notifications.NotificationViewModel>();
		}

		/// <summary>
		/// Loading here is started without awaiting the returned task, unlike OnReloading, so the
		/// page appears before items arrive.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();

			(this.BindingContext as ViewModels.Contracts.ILoadableItems)?.LoadItems();
		}

		public async void OnReloading()
		{
			base.OnAppearing();

			await (this.BindingContext as ViewModels.Contracts.ILoadableItems)?.LoadItems();
		}

		/// <summary>
		/// The selection is cleared first so the same row can be tapped again and its highlight
		/// does not remain.
		/// </summary>
		protected virtual async void OnItemTapped(object sender, ItemTappedEventArgs e)
		{
			(sender as ListView).SelectedItem = null;
			await (this.BindingContext as ViewModels.MainMenu.Notifications.NotificationViewModel).OnItemTapped(e.Item);
		}

		private void RemoveOption_Clicked(object sender, EventArgs e)
		{
			var viewModel = this.BindingContext as ViewModels.MainMenu.Notifications.NotificationViewModel;
			// The click's EventArgs, not a list item, is passed as the command parameter.
			viewModel?.RemoveCommand.Execute(e);
		}

		private void ReadedOption_Clicked(object sender, EventArgs e)
		{
			var viewModel = this.BindingContext as ViewModels.MainMenu.Notifications.NotificationViewModel;
			viewModel?.ReadedCommand.Execute(e);
		}
	}
}
