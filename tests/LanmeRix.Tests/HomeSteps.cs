using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;

namespace LanmeRix.Tests
{
    /// <summary>
    /// What a user does from the home tiles on: logs in, taps a tile, reads and taps the rows of a list page.
    /// </summary>
    internal static class HomeSteps
    {
        /// <summary>Launches the app, logs in on the login page and taps a home tile.</summary>
        internal static async Task LogInAndTapTile(string number, string password, string tile)
        {
            TestData.Launch();
            var login = Ui.ViewModel<LoginViewModel>();
            login.AffiliateNumber = number;
            login.Password = password;
            Ui.Tap("Iniciar sesión");
            await Ui.WaitFor(() => Ui.Screen is MainMenuDetail);
            TapTile(tile);
        }

        /// <summary>Taps a home tile (a MainMenuImage named by its AutomationId) as its recognizer would.</summary>
        internal static void TapTile(string tile)
        {
            var image = Ui.Find<Image>(i => i.AutomationId == tile);
            image.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(image);
        }

        /// <summary>Waits for the list page on screen to load and returns its rows (none when it shows its error).</summary>
        internal static async Task<IList<T>> Rows<T>()
        {
            var list = (ListViewModel<T>)Ui.Screen.BindingContext;
            await Ui.WaitFor(() => !list.IsLoading && (list.Items?.Count > 0 || list.IsListEmpty));
            return list.Items ?? new List<T>();
        }

        /// <summary>Taps the first row of the list page on screen that matches.</summary>
        internal static async Task TapRow<T>(Func<T, bool> match)
        {
            var rows = await Rows<T>();
            Ui.Find<ListView>(l => l.ItemsSource == rows).NotifyRowTapped(rows.IndexOf(rows.First(match)), null);
        }

        /// <summary>Gets every element of a type on the page on screen, in the order of the page.</summary>
        internal static IList<T> All<T>() where T : Element => Descendants(Ui.Screen).OfType<T>().ToList();

        private static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));
    }
}
