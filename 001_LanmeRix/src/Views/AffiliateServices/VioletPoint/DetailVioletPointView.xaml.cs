/*
 * Shows one violet point: a container-resolved view model receives the record before binding, and
 * tapped phone rows forward their subtitle to its call command.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.AffiliateServices.VioletPoint;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.AffiliateServices.VioletPoint
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DetailVioletPointView : ContentPage
    {
        public DetailVioletPointView(Models.NetworkResponses.VioletPoint violetPoint)
        {
            var vm = AppContainer.Container.Locate<DetailVioletPointViewModel>();
            // The record is assigned before BindingContext and InitializeComponent, so the page's
            // bindings find it already set when they first read the view model.
            vm.VioletPoint = violetPoint;
            BindingContext = vm;
            InitializeComponent();
        }

        void TelefonosMarcados_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var listView = sender as ListView;
            // A selection that is not an IconTitleRow, or no selection at all, gives null here,
            // and the tap is ignored.
            var item = listView.SelectedItem as Models.Lists.IconTitleRow;
            if(item != null){
                ((DetailVioletPointViewModel)this.BindingContext).CallCommand.Execute(item.Subtitle);
            }
        }
    }
}
