using System;
using Xamarin.Forms;
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Models.NetworkResponses;

namespace LanmeRix.Views.MainMenu
{
    public partial class ContactView : ContentPage
    {
        /// <summary>
        /// View class, this view allows the user to look at and update her emergency contact information
        /// </summary>
        /// <param name="affiliate">An object containing the affiliate's information</param>
        public ContactView(Affiliate affiliate)
        {
            // InitializeComponent must run first, since it creates the named labels and entries
            // that the state calls below use.
            InitializeComponent();
            // Sets up the view model, giving it an affiliate object
            ContactViewModel contactViewModel = AppContainer.Container.Locate<ContactViewModel>();
            // The affiliate is set before the page is bound, so the first bindings on Affiliate
            // already see it.
            contactViewModel.Affiliate = affiliate;
            // This if statement checks to see if the screen in use is small/has a low resolution.
            // If it is, it will change all of the font sizes to smaller versions.
            IDisplay displayManager = DependencyService.Get<IDisplay>();
            // Screens under 4.6 inches diagonal get the small-font visual states; without a
            // display service the page keeps its default sizes. Android also shrinks the entries,
            // iOS only the labels.
            if (displayManager != null && displayManager.DiagonalInInches < 4.6)
            {
                // Additional changes for an Android device (the ones of this size with wierd resolutions)
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Changes the labels layout... in size
                    SetLabelsState("Android_Phone_Small");
                    SetEditTextsState("Android_Phone_Small");
                }
                // Additional changes for an iOS device (the ones of this size)
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    // Changes the labels layout... in size
                    SetLabelsState("iOS_Phone_Small");
                }
            }
            // Sets the viewmodel as this page's binding context
            this.BindingContext = contactViewModel;
        }

        protected override void OnAppearing()
        {
            // The view model is initialized on every appearance, not once, so data reloads each
            // time the page is shown again.
            base.OnAppearing();
            // Calls the OnAppearingCommand to initialize the ViewModel
            (this.BindingContext as ContactViewModel).OnAppearingCommand.Execute(null);
        }

        /// <summary>
        /// Triggers the NoEmailCommand within the ContactViewModel when the NoEmail Toggle is changed/toggled
        /// </summary>
        /// <param name="sender">The object that sends and calls this event</param>
        /// <param name="e">Event argument containing information about which state the toggle is in</param>
        public void NoEmailToggled(Object sender, ToggledEventArgs e)
        {
            (this.BindingContext as ContactViewModel).NoEmailCommand.Execute(e.Value);
        }

        /// <summary>
        /// Changes the font size state of the label elements really quickly by calling VisualState Manager
        /// </summary>
        /// <param name="state">The desired font size state by the system</param>
        private void SetLabelsState(String state)
        {
            // Only these named labels change size; the bold affiliate name label has no name or
            // style and keeps its size.
            VisualStateManager.GoToState(Note, state);
            VisualStateManager.GoToState(Accident, state);
            VisualStateManager.GoToState(Name, state);
            VisualStateManager.GoToState(Phone, state);
            VisualStateManager.GoToState(Email, state);
            VisualStateManager.GoToState(Error, state);
            VisualStateManager.GoToState(NoEmailText, state);
            VisualStateManager.GoToState(LastUpdate, state);
        }

        /// <summary>
        /// Changes the font size state of the edit text elements really quickly by calling VisualState Manager
        /// </summary>
        /// <param name="state">The desired font size state by the system</param>
        private void SetEditTextsState(String state)
        {
            // The entry style defines only Android_Phone_Small, so these calls are made only on
            // Android.
            VisualStateManager.GoToState(NameEntry, state);
            VisualStateManager.GoToState(PhoneEntry, state);
            VisualStateManager.GoToState(EmailEntry, state);
        }
    }
}
