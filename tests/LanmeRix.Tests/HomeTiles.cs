using System;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.Views.Family;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;

namespace LanmeRix.Tests
{
    /// <summary>
    /// What a user does to reach a per-member service: log in, tap a home tile, pick a member.
    /// </summary>
    internal static class HomeTiles
    {
        /// <summary>Launches the app and logs in, up to the home tiles.</summary>
        internal static async Task LogIn(string number = "100001", string password = "Maria2024")
        {
            TestData.Launch();
            var login = Ui.ViewModel<LoginViewModel>();
            login.AffiliateNumber = number;
            login.Password = password;
            Ui.Tap("Iniciar sesión");
            await Ui.WaitFor(() => Ui.Screen is MainMenuDetail);
        }

        /// <summary>Taps a home tile as a finger does: its tap recognizer fires.</summary>
        internal static void Tap(string tile)
        {
            var image = Ui.Find<View>(v => v.AutomationId == tile);
            image.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(image);
        }

        /// <summary>Waits for the family list of the tapped tile and returns its view model.</summary>
        internal static async Task<ListViewModel<Affiliate>> Family()
        {
            await Ui.WaitFor(() => Ui.Screen is FamilyView);
            var family = Ui.ViewModel<ListViewModel<Affiliate>>();
            await Ui.WaitFor(() => family.Items?.Count > 0 && !family.IsLoading);
            return family;
        }

        /// <summary>Taps a member's row on the family list.</summary>
        internal static async Task Pick(long number)
        {
            var family = await Family();
            Ui.Find<ListView>(l => true).NotifyRowTapped(family.Items.ToList().FindIndex(a => a.NumAfiliacion == number));
        }

        /// <summary>Taps a button of the card in a list's row, as the cell the list builds for it.</summary>
        internal static void TapCard(ListView list, int row, string button)
        {
            var cell = (ViewCell)((ITemplatedItemsView<Cell>)list).TemplatedItems[row];
            ((IButtonController)cell.View.Descendants().OfType<Button>().Single(b => b.Text == button)).SendClicked();
        }

        /// <summary>
        /// Reads what the phone printed while the app and the server may still be printing (a read
        /// that meets a write is read again).
        /// </summary>
        internal static string Printed()
        {
            while (true)
            {
                try
                {
                    return Ui.Printed;
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }
        }

        /// <summary>Waits until the app has printed nothing new for a moment (its calls are answered).</summary>
        internal static async Task Settle()
        {
            int seen;
            do
            {
                seen = Printed().Length;
                await Task.Delay(300);
            }
            while (Printed().Length != seen);
        }
    }
}
