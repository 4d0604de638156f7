/*
 * Wraps a ListView named list so callers can set its row cell type, header and separators, and
 * passes row taps to the binding context.
 */
using System;
using LanmeRix.ViewModels.Contracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LanmeRix.Views.Generics
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListContentView : ContentView
    {
        public ListContentView()
        {
            InitializeComponent();
        }

        public void SetItemTemplate(Type viewCellType)
        {
            list.ItemTemplate = new DataTemplate(viewCellType);
        }

        public void SetHeaderView(View headerView)
        {
            list.Header = headerView;
        }

        public void SetSeparatorVisibility(SeparatorVisibility visibility)
        {
            list.SeparatorVisibility = visibility;
        }

        /// <summary>
        /// Clears the selection so the same row can be tapped again. It then hands the tapped item
        /// to the binding context if that context is an ITappableItem; otherwise the tap goes
        /// nowhere.
        /// </summary>
        protected virtual void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            (sender as ListView).SelectedItem = null;

            (BindingContext as ITappableItem)?.OnItemTapped(e.Item);
        }

    }
}
