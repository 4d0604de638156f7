using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.Family;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.PlatformSpecific;
using Xamarin.Forms;

namespace LanmeRix.Tests
{
    /// <summary>
    /// What a user does on the page on screen, and what the phone printed (alerts, toasts, intents).
    /// </summary>
    internal static class Ui
    {
        private static readonly StringWriter _printed = new StringWriter();

        /// <summary>Every write to the console, and every read of what it got, holds this writer's lock.</summary>
        private static readonly TextWriter _console = TextWriter.Synchronized(_printed);

        static Ui()
        {
            Console.SetOut(_console);
        }

        /// <summary>Gets what the phone printed since the last launch, while the app and the server may still print.</summary>
        internal static string Printed
        {
            get
            {
                lock (_console)
                {
                    return _printed.ToString();
                }
            }
        }

        /// <summary>Forgets what the phone printed (each launch does).</summary>
        internal static void ClearPrinted()
        {
            lock (_console)
            {
                _printed.GetStringBuilder().Clear();
            }
        }

        /// <summary>Gets the page on screen.</summary>
        internal static Page Screen => Forms.CurrentPage;

        /// <summary>Gets the view model of the page on screen.</summary>
        internal static T ViewModel<T>() => (T)Screen.BindingContext;

        /// <summary>Taps the button with this text on the page on screen.</summary>
        internal static void Tap(string text) => OnMainThread(() => ((IButtonController)Find<Button>(b => b.Text == text)).SendClicked());

        /// <summary>Taps a view as a finger does: its tap recognizer fires.</summary>
        internal static void TapView(View view) => OnMainThread(() => view.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(view));

        /// <summary>Activates the toolbar item with this text on the page on screen.</summary>
        internal static void TapToolbar(string text) => OnMainThread(() => ((IMenuItemController)Screen.ToolbarItems.Single(t => t.Text == text)).Activate());

        /// <summary>Finds an element of the page on screen.</summary>
        internal static T Find<T>(Func<T, bool> match) where T : Element => Descendants(Screen).OfType<T>().First(match);

        /// <summary>Gets every element of a type on the page on screen, in the order of the page.</summary>
        internal static IList<T> All<T>() where T : Element => Descendants(Screen).OfType<T>().ToList();

        /// <summary>Waits, up to ten seconds, for the app's asynchronous work to make a condition true.</summary>
        internal static async Task WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException("Waited in vain on " + Screen?.GetType().Name + ":\n" + Printed);
                }

                await Task.Delay(20);
            }
        }

        /// <summary>Waits until the app has printed nothing new for a moment (its calls are answered).</summary>
        internal static async Task Settle()
        {
            int seen;
            do
            {
                seen = Printed.Length;
                await Task.Delay(300);
            }
            while (Printed.Length != seen);
        }

        /// <summary>Types the affiliate number and password on the login page on screen and taps "Iniciar sesión".</summary>
        internal static LoginViewModel SubmitLogin(string number, string password)
        {
            var login = ViewModel<LoginViewModel>();
            login.AffiliateNumber = number;
            login.Password = password;
            Tap("Iniciar sesión");
            return login;
        }

        /// <summary>Launches the app unless told not to, logs in on the login page and returns the home tiles' page.</summary>
        internal static async Task<Page> LogIn(string number = "100001", string password = "Maria2024", bool launch = true)
        {
            if (launch)
            {
                TestData.Launch();
            }

            SubmitLogin(number, password);
            await WaitFor(() => Screen is MainMenuDetail);
            return Screen;
        }

        /// <summary>Taps a home tile (a MainMenuImage named by its AutomationId) as its recognizer would.</summary>
        internal static void TapTile(string automationId) => TapView(Find<MainMenuImage>(i => i.AutomationId == automationId));

        /// <summary>
        /// Waits for the list page on screen to load and returns its rows (none when it shows its error);
        /// the page may still be on its way.
        /// </summary>
        internal static async Task<IList<T>> Rows<T>()
        {
            await WaitFor(() => Screen.BindingContext is ListViewModel<T> list && !list.IsLoading && (list.Items?.Count > 0 || list.IsListEmpty));
            return ViewModel<ListViewModel<T>>().Items ?? new List<T>();
        }

        /// <summary>Waits for the list page's rows and taps the first that matches, as the ListView does.</summary>
        internal static async Task TapRow<T>(Func<T, bool> match)
        {
            var rows = await Rows<T>();
            OnMainThread(() => Find<ListView>(l => l.ItemsSource == rows).NotifyRowTapped(rows.IndexOf(rows.First(match)), null));
        }

        /// <summary>Waits for the family list of the tapped tile and returns its view model.</summary>
        internal static async Task<ListViewModel<Affiliate>> Family()
        {
            await WaitFor(() => Screen is FamilyView);
            await Rows<Affiliate>();
            return ViewModel<ListViewModel<Affiliate>>();
        }

        /// <summary>Taps a member's row on the family list.</summary>
        internal static async Task Pick(long number)
        {
            await Family();
            await TapRow<Affiliate>(a => a.NumAfiliacion == number);
        }

        /// <summary>Taps a button of the card in a list's row, as the cell the list builds for it.</summary>
        internal static void TapCard(ListView list, int row, string button)
        {
            var cell = (ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[row];
            OnMainThread(() => ((IButtonController)Descendants(cell.View).OfType<Button>().Single(b => b.Text == button)).SendClicked());
        }

        /// <summary>Gets the view model of the side menu: its profile header and its rows.</summary>
        internal static MainMenuMasterViewModel MenuHeader() =>
            (MainMenuMasterViewModel)((MainMenuMaster)Application.Current.MainPage).Master.BindingContext;

        /// <summary>Taps the side menu row with this title, as the menu's ListView reports it.</summary>
        internal static void TapMenuRow(string title)
        {
            var list = (ListView)((ContentPage)((MainMenuMaster)Application.Current.MainPage).Master).Content;
            var groups = MenuHeader().NavigationGroups;
            var group = groups.First(g => g.Any(r => r.Title == title));
            OnMainThread(() => list.NotifyRowTapped(groups.IndexOf(group), group.FindIndex(r => r.Title == title), null));
        }

        /// <summary>Does a user's step on the main thread, in turn with the app's own work, as a touch is.</summary>
        internal static void OnMainThread(Action step) => Device.BeginInvokeOnMainThread(step);

        private static IEnumerable<Element> Descendants(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Descendants));
    }
}
