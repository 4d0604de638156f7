/*
 * Checks the family picker opened from the appointments tile. It must list the family the server
 * returns and store each member offline with the unit name. Picking 100002 must show the contact
 * screen with the appointments page directly beneath it.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Views.Appointments;
using LanmeRix.Views.MainMenu;
using Xunit;

namespace LanmeRix.Tests
{
    public class FamilyTests
    {
        [Fact]
        public async Task FamilyPickListsTheFamilyFromTheServerAndSendsAMemberToConfirmToTheContactFirst()
        {
            await Ui.LogIn();
            Ui.TapTile("YourAppointments");

            var family = await Ui.Family();
            // The titles are sorted before comparing, so the order the server returns does not
            // matter.
            Assert.Equal(new[] { "María López García", "Sofía Pérez López" }, family.Items.Select(a => a.Title).OrderBy(n => n));
            Assert.All(new TableHelper<OfflineAffiliate>().GetItems(), a => Assert.Equal("Clínica Hospital Mexicali", a.UnidadMedica));

            await Ui.Pick(100002);
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            // The page second from the top must be the appointments view, so closing the contact
            // screen leads back there.
            var stack = Ui.Screen.Navigation.NavigationStack;
            Assert.IsType<AllAppointmentsView>(stack[stack.Count - 2]);
        }
    }
}
