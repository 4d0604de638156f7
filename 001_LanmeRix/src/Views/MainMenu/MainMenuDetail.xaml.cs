/*
 * Builds the main menu page, binds it to a view model taken from the app container, and picks one
 * visual state for its ten menu images and ten labels from the screen diagonal, platform and
 * idiom. The size checks run once, in the constructor. A state name takes effect only if the XAML
 * declares a visual state with that name. Lifecycle events and tap handlers pass straight to
 * commands on the view model, and on iOS a pan dims the touched image while it moves.
 */
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.MainMenu;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.MainMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuDetail : ContentPage
    {
        private readonly MainMenuDetailViewModel _viewModel;

        public MainMenuDetail()
        {
            InitializeComponent();

            // The view model is set before the binding context so that bindings and every handler
            // below use the same instance.
            _viewModel = AppContainer.Container.Locate<MainMenuDetailViewModel>();
            BindingContext = _viewModel;

            IDisplay display = DependencyService.Get<IDisplay>();

            // This check and the tablet check below run one after the other. If a device matched
            // both, the tablet states would be set last and win. Devices at 4.7 inches or more
            // that are not tablets get no state call, so they keep the default XAML look.
            if (display.DiagonalInInches < 4.7)
            {
                #region Phone
                if (Device.RuntimePlatform == Device.iOS)
                {
                    SetLabelsState("iOS_Phone_Small");
                    SetImagesState("iOS_Phone_Small");
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    SetImagesState("Android_Phone_Small");
                    SetLabelsState("Android_Phone_Small");
                }
                #endregion
            }

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    #region Android Tablet
                    // Android tablets up to and including 7.5 inches get their own state. Larger
                    // ones use the iOS small tablet state, so a 10.1 inch Android tablet ends up
                    // with iOS_Tablet_Small.
                    if (display.DiagonalInInches <= 7.5)
                    {
                        SetImagesState("Android_Tablet_Small");
                        SetLabelsState("Android_Tablet_Small");
                    }
                    else
                    {
                        SetImagesState("iOS_Tablet_Small");
                        SetLabelsState("iOS_Tablet_Small");
                    }
                    #endregion
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    // A 12.9 inch iPad gets iOS_Tablet_Big, and a 10.5 inch one falls through to
                    // iOS_Tablet_Medium.
                    if (display.DiagonalInInches >= 12)
                    {
                        #region ipad Pro
                        SetImagesState("iOS_Tablet_Big");
                        SetLabelsState("iOS_Tablet_Big");
                        #endregion
                    }
                    else
                    {
                        #region ipad
                        SetImagesState("iOS_Tablet_Medium");
                        SetLabelsState("iOS_Tablet_Medium");
                        #endregion
                    }
                }
            }
        }

        #region Controlar estilos
        /// <summary>
        /// Applies the same state name to each image element named in the XAML. The images and
        /// labels are set in separate calls, so a caller can change one group without the other.
        /// </summary>
        private void SetImagesState(string state)
        {
            VisualStateManager.GoToState(News, state);
            VisualStateManager.GoToState(Feedback, state);
            VisualStateManager.GoToState(VitalSigns, state);
            VisualStateManager.GoToState(Clinics, state);
            VisualStateManager.GoToState(YourAppointments, state);
            VisualStateManager.GoToState(Credential, state);
            VisualStateManager.GoToState(Loans, state);
            VisualStateManager.GoToState(Prescription, state);
            VisualStateManager.GoToState(Disabilities, state);
            VisualStateManager.GoToState(VioletPoint, state);
        }

        private void SetLabelsState(string state)
        {
            VisualStateManager.GoToState(NewsText, state);
            VisualStateManager.GoToState(FeedbackText, state);
            VisualStateManager.GoToState(VitalSignsText, state);
            VisualStateManager.GoToState(ClinicsText, state);
            VisualStateManager.GoToState(YourAppointmentsText, state);
            VisualStateManager.GoToState(CredentialText, state);
            VisualStateManager.GoToState(LoansText, state);
            VisualStateManager.GoToState(PrescriptionText, state);
            VisualStateManager.GoToState(DisabilitiesText, state);
            VisualStateManager.GoToState(VioletPointText, state);
        }
        #endregion

        /// <summary>
        /// This runs on every appearance, not only the first one, so the command is executed each
        /// time the page returns to view.
        /// </summary>
        protected override void OnAppearing()
        {
            _viewModel.OnAppearingCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            _viewModel.OnDisappearingCommand.Execute(null);
        }

        #region Object clicked
        private void OnNewsClicked(object sender, EventArgs e)
        {
            // The click handlers pass their EventArgs as the command parameter and ignore the
            // sender.
            _viewModel.OnNewsClickedCommand.Execute(e);
        }

        private void OnFeedbackClicked(object sender, EventArgs e)
        {
            _viewModel.OnFeedbackClickedCommand.Execute(e);
        }

        private void OnVitalSignsClicked(object sender, EventArgs e)
        {
            _viewModel.OnVitalSignsClickedCommand.Execute(e);
        }

        private void OnClinicsClicked(object sender, EventArgs e)
        {
            _viewModel.OnClinicsClickedCommand.Execute(e);
        }

        private void OnYourAppointmentsClicked(object sender, EventArgs e)
        {
            _viewModel.OnYourAppointmentsClickedCommand.Execute(e);
        }

        private void OnCredentialClicked(object sender, EventArgs e)
        {
            _viewModel.OnCredentialClickedCommand.Execute(e);
        }

        private void OnLoansClicked(object sender, EventArgs e)
        {
            _viewModel.OnLoansClickedCommand.Execute(e);
        }

        private void OnPrescriptionClicked(object sender, EventArgs e)
        {
            _viewModel.OnPrescriptionClickedCommand.Execute(e);
        }

        private void OnDisabilitiesClicked(object sender, EventArgs e)
        {
            _viewModel.OnDisabilitiesClickedCommand.Execute(e);
        }

        /// <summary>
        /// This handler calls ShowNotificationsCommand instead of an On...ClickedCommand like the
        /// other handlers.
        /// </summary>
        private void OnNotificationsClicked(object sender, EventArgs e)
        {
             _viewModel.ShowNotificationsCommand.Execute(e);

        }

        /// <summary>
        /// Medicines and notifications have tap handlers but no elements in SetImagesState or
        /// SetLabelsState, so screen size does not change them.
        /// </summary>
        private void OnMedicinesClicked(object sender, EventArgs e)
        {
            _viewModel.OnMedicinesClickedCommand.Execute(e);
        }

        private void OnVioletPointClicked(object sender, EventArgs e)
        {
            _viewModel.OnVioletPointClickedCommand.Execute(e);
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Only iOS changes opacity here. On every other platform the pan event does nothing.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    {
                        Image image = sender as Image;

                        // A pan raised by something other than an Image is ignored.
                        if (image == null)
                            return;

                        switch (e.StatusType)
                        {
                            case GestureStatus.Started:
                            case GestureStatus.Running:
                                image.Opacity = 0.5;
                                break;

                            // Opacity goes back to full on both completion and cancellation, so an
                            // interrupted drag does not leave the image dimmed.
                            case GestureStatus.Completed:
                            case GestureStatus.Canceled:
                                image.Opacity = 1;
                                break;
                        }
                    }
                    break;
            }
        }

        #endregion
    }
}
