/*
 * Base for list pages built on a ListContentView named ContentView, whose setters the page
 * forwards. The generic subclass fixes the row cell type. Every appearance asks the binding
 * context to load items.
 */
using Xamarin.Forms;
using System;
using LanmeRix.ViewModels.Contracts;

namespace LanmeRix.Views.Generics
{
    public abstract partial class ListPage : ContentPage
    {
        protected ListPage()
        {
            InitializeComponent();
        }


        protected void SetItemTemplate(Type viewCellType)
        {
            ContentView.SetItemTemplate(viewCellType);
        }

        protected void SetHeaderView(View headerView)
        {
            ContentView.SetHeaderView(headerView);
        }

        protected void SetSeparatorVisibility(SeparatorVisibility visibility)
        {
            ContentView.SetSeparatorVisibility(visibility);
        }

        protected override void OnAppearing()
        {
            // This runs on each appearance, so items reload whenever the page shows again. A
            // context that is not ILoadableItems loads nothing.
            base.OnAppearing();

            (BindingContext as ILoadableItems)?.LoadItems();
        }

    }

    /// <summary>
    /// A list page of T items, each shown with a TCell row.
    /// </summary>
    public abstract class ListPage<T, TCell> : ListPage where TCell : ViewCell
    {
        /// <summary>
        /// The base constructor runs first, so ContentView already exists when TCell is applied.
        /// </summary>
        protected ListPage()
        {
            SetItemTemplate(typeof(TCell));
        }
    }
}
