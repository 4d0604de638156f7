/*
 * Builds the page that lists a prescription's medicines. The constructor resolves a
 * MedicinesViewModel from the app container, gives it the prescription and makes it the binding
 * context. It then picks a visual state for the important-note label from the screen diagonal,
 * platform and idiom. Items load each time the page appears and again when the refresh button is
 * pressed, and a show/hide button toggles the note label and restyles itself to match.
 */
using LanmeRix.Services;
using LanmeRix.Services.Display;
using LanmeRix.ViewModels.YourPrescription;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.YourPrescription
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicinesView : ContentPage
    {
        public MedicinesView(Models.NetworkResponses.Prescription prescription)
        {
            InitializeComponent();

            var viewModel = AppContainer.Container.Locate<MedicinesViewModel>();
            Medicines.ItemTemplate = new DataTemplate(typeof(Views.YourPrescription.MedicineViewCell));
            // Prescription is set here, before OnAppearing calls LoadItems, so the view model
            // already has it when it first loads.
            viewModel.Prescription = prescription;

            BindingContext = viewModel;

            var display = DependencyService.Get<IDisplay>(DependencyFetchTarget.GlobalInstance);

            // Phones under 4.7 inches get a small-phone state; a platform other than iOS or
            // Android keeps the default state.
            if (display.DiagonalInInches < 4.7)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    SetLabelsState("iOS_Phone_Small");
                }
                else if (Device.RuntimePlatform == Device.Android)
                {
                    SetLabelsState("Android_Phone_Small");
                }
            }

            // This check runs after the phone check, so on a tablet its state replaces any state
            // set above. For example, an Android tablet with a 7.0-inch diagonal goes to
            // "Android_Tablet_Small".
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    if (display.DiagonalInInches <= 7.5)
                    {
                        SetLabelsState("Android_Tablet_Small");
                    }
                    else
                    {
                        SetLabelsState("iOS_Tablet_Small");
                    }
                }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    if (display.DiagonalInInches >= 12.0)
                    {
                        SetLabelsState("iOS_Tablet_Big");
                    }
                    else
                    {
                        SetLabelsState("iOS_Tablet_Small");
                    }
                }
            }
        }

        private void SetLabelsState(string state)
        {
            // GoToState changes nothing and returns false if the label defines no state with this
            // name.
            VisualStateManager.GoToState(ImportantNoteLabel, state);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as MedicinesViewModel)?.LoadItems();
        }

        private void OnShowHideImportantMessage(object sender, EventArgs e)
        {
            // The button's text and colours follow the label's current visibility, so the two stay
            // in step only while this handler is the only code that changes it.
            if (ImportantNoteLabel.IsVisible)
            {
                ImportantNoteLabel.IsVisible = false;
                BtnShowHide.Text = "¡Mensaje Importante!";
                BtnShowHide.TextColor = Color.Red;
                BtnShowHide.BackgroundColor = Color.LightGoldenrodYellow;
            }
            else
            {
                BtnShowHide.Text = "Ocultar Mensaje";
                ImportantNoteLabel.IsVisible = true;
               
                BtnShowHide.BackgroundColor = Color.FromHex("9D2449");
                BtnShowHide.TextColor = Color.White;
            }
        }

        /// <summary>
        /// If the binding context does not implement ILoadableItems, the cast yields null and the
        /// click does nothing.
        /// </summary>
        private void BtnRefresh_Clicked(object sender, System.EventArgs e)
        {
            (BindingContext as ViewModels.Contracts.ILoadableItems)?.LoadItems();
        }
    }
}
