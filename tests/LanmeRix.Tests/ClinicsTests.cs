/*
 * Checks the clinics list and a clinic's detail card. After logging in as a member of unit 201,
 * the list must put that unit ahead of 101. Tapping it opens a card, and the test asserts its
 * title, manager, address, visit hours, services and picture. It then clicks the card's call
 * button and map button and looks for the lines that each click prints.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class ClinicsTests
    {
        [Fact]
        public async Task ClinicsListTheOwnUnitFirstAndItsCardCallsAndShowsItOnTheMap()
        {
            await Ui.LogIn("200001", "Jose2024");
            Ui.TapTile("Clinics");
            await Ui.WaitFor(() => Ui.Screen is ClinicsView);
            // The server lists 101 before 201; José belongs to 201.
            Assert.Equal(new[] { 201, 101 }, (await Ui.Rows<LClinic>()).Select(c => c.IdUnidad));

            // The card opened here is the one the later assertions read, and its coordinates and
            // title are the ones expected in the map line.
            await Ui.TapRow<LClinic>(c => c.IdUnidad == 201);
            await Ui.WaitFor(() => Ui.Screen is ClinicDetailView);
            var card = Ui.ViewModel<ClinicDetailViewModel>();
            Assert.Equal(("Clínica Tijuana", "Dr. Mario Quiroz Peña", "Boulevard Agua Caliente 4500, Tijuana, B.C.", "Lunes a viernes de 15:00 a 18:00"),
                (card.Title, card.Manager, card.Address, card.Visit));
            Assert.Equal(new[] { "Urgencias", "Trabajo social" }, card.Services.Select(s => s.Descripcion));
            Assert.Equal("ic_hospital_location.png", ((FileImageSource)card.Picture).File);

            // The services list is found because its ItemsSource is the card's own collection. Its
            // second row, Trabajo social, holds exactly one image button in its grid, and clicking
            // that button must print the launcher line with the number 6645550202.
            var services = Ui.Find<ListView>(l => l.ItemsSource == card.Services);
            ((IButtonController)((Grid)((ViewCell)services.TemplatedItems[1]).View).Children.OfType<ImageButton>().Single()).SendClicked();
            ((IButtonController)Ui.Find<ImageButton>(b => b.Source is FileImageSource f && f.File == "ic_action_map.png")).SendClicked();
            Assert.Contains("[launcher] tel:6645550202", Ui.Printed);
            Assert.Contains("[map] 32.5149,-117.0382 Clínica Tijuana", Ui.Printed);
        }
    }
}
