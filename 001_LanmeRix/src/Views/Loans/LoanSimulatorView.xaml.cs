/*
 * Binds the page to a located loan simulator view model and forwards slider and picker changes to
 * its commands. On screens below 4 inches on iOS or below 4.5 on Android, the named controls and
 * every child of Loan switch to the "Phone_Small" visual state.
 */
using System;
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.Loans;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Loans
{
	public partial class LoanSimulatorView : ContentPage
	{
		private readonly double sliderIncrement = 2500;

		public LoanSimulatorView ()
		{
			InitializeComponent ();
			BindingContext = AppContainer.Container.Locate<LoanSimulatorViewModel> ();
			IDisplay device = DependencyService.Get<IDisplay> ();
			if ((Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS && device.DiagonalInInches < 4) || (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android && device.DiagonalInInches < 4.5)) {
				VisualStateManager.GoToState (Note, "Phone_Small");
				VisualStateManager.GoToState (jobPicker, "Phone_Small");
				VisualStateManager.GoToState (RequestedMoneyLabel, "Phone_Small");
				foreach (var child in Loan.Children) {
					VisualStateManager.GoToState (child, "Phone_Small");
				}
			}
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			(BindingContext as LoanSimulatorViewModel).OnAppearingCommand.Execute (null);
		}

		public void OnLoanValueChanged (object sender, ValueChangedEventArgs e)
		{
			var input = sender as Slider;
			// Snaps to the nearest multiple of 2500, e.g. 13700 / 2500 = 5.48, rounds to 5, giving
			// 12500. Assigning the snapped value raises this handler again, and that second pass
			// reaches the command.
			double n = Math.Round(e.NewValue / sliderIncrement);
			var newValue = n * sliderIncrement;
			if (input.Value != newValue) {
				input.Value = newValue;
			} else {
				(BindingContext as LoanSimulatorViewModel).OnLoanValueChangedCommand.Execute (newValue);
			}
		}

        public void OnJobPositionChanged(object sender, EventArgs e)
        {
            var input = sender as Picker;
            // A null picker or an index of -1 (nothing selected) fails this check, so no command
            // runs.
            if (input?.SelectedIndex >= 0)
            {
                var selection = input.ItemsSource[input.SelectedIndex];
                (BindingContext as LoanSimulatorViewModel).OnJobValueChangedCommand.Execute(selection);
            }
        }
    }
}
