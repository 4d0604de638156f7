/*
 * Code-behind for the main master-detail page, which gets its view model from the container, wraps
 * the detail page in navigation and puts the menu side by side with the detail on large tablets.
 * Appearing and row taps are passed to view-model commands, and outside split mode the menu closes
 * after each tap.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Services.Display;
using LanmeRix.Models.Lists;

namespace LanmeRix.Views.MainMenu
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuMaster : MasterDetailPage
    {
        public MainMenuMaster()
        {

            BindingContext = AppContainer.Container.Locate<MainMenuMasterViewModel>();

            InitializeComponent();

            Detail = new NavigationPage(new MainMenuDetail());

            if (Device.Idiom == TargetIdiom.Tablet)
            {
                IDisplay display = DependencyService.Get<IDisplay>();
                // && binds tighter than ||, so every iOS tablet splits, while an Android tablet
                // splits only above 11 inches; a 10-inch Android tablet keeps the default
                // behavior.
                if (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android && display.DiagonalInInches > 11)
                {
                    MasterBehavior = MasterBehavior.Split;
                }
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            // On Android in split mode, change notices for IsPresented and IsGestureEnabled are
            // dropped, and every other property passes through.
            if (Device.RuntimePlatform == Device.iOS || MasterBehavior != MasterBehavior.Split || (propertyName != "IsPresented" && propertyName != "IsGestureEnabled"))
            {
                base.OnPropertyChanged(propertyName);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            (BindingContext as MainMenuMasterViewModel).OnAppearingCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            
            if (MasterBehavior != MasterBehavior.Split)
                IsGestureEnabled = false;
        }

        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item is MenuRow row)
            {
                (BindingContext as MainMenuMasterViewModel).TappedItemCommand.Execute(row);
            }

            if (MasterBehavior != MasterBehavior.Split)
                IsPresented = false;

            (sender as ListView).SelectedItem = null;
        }
    }
}
