/*
 * Covers the News tile, which needs a stored body mass index first. Without one, the app asks
 * through an alert: yes opens BodyMassCalculationView, and no leaves the main menu on screen and
 * asks again on the next tap. Once a BMI exists, the path runs through sections, categories,
 * publications and the publication detail, and the list shown depends on the reader's BMI and sex.
 * Opened publications are saved in the local PublicationDB table, which keeps only the five newest
 * rows.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Session;
using LanmeRix.ViewModels.PublicationsMenu;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.PublicationsMenu;
using LanmeRix.Views.YourHealthMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class PublicationsTests
    {
        [Fact]
        public async Task NewsAsksForTheBmiFirstThenShowsTheProfilesPublicationWithItsImagesAndZoom()
        {
            await Ui.LogIn();
            Ui.TapTile("News");
            // No answer was set, so the alert is answered yes and the log records it as "-> Si".
            Assert.Contains("[alert] Debes calcular tu IMC antes de entrar a esta sección: ¿Quieres calcular tu IMC? [Si/No] -> Si", Ui.Printed);
            Assert.IsType<BodyMassCalculationView>(Ui.Screen);
            // Filling in weight and height is enough for the BMI to be stored; no save button is
            // tapped before leaving the page.
            Ui.Find<Entry>(e => e.AutomationId == "Weight").Text = "80";
            Ui.Find<Entry>(e => e.AutomationId == "Height").Text = "1.70";
            await Ui.Screen.Navigation.PopAsync();

            Ui.TapTile("News");
            await Ui.WaitFor(() => Ui.Screen is SectionsView);
            await Ui.TapRow<Catalog>(c => c.VALOR == "Hábitos saludables");
            await Ui.WaitFor(() => Ui.Screen is CatalogsView);
            await Ui.TapRow<Catalog>(c => c.VALOR == "Actividad física");
            await Ui.WaitFor(() => Ui.Screen is PublicationsView);
            // Shown only to readers with a BMI of 25 or more: 80 kg at 1.70 m gives 27.7.
            Assert.Equal(new[] { "Camina 30 minutos al día" }, (await Ui.Rows<PublicationNR>()).Select(p => p.TITULO));

            await Ui.TapRow<PublicationNR>(p => true);
            await Ui.WaitFor(() => Ui.Screen is PublicationDetailView);
            var detail = Ui.ViewModel<PublicationDetailViewModel>();
            await Ui.WaitFor(() => detail.PublicationTitle != null);
            // The opened publication is read back from the local table under key 5.
            var stored = new TableHelper<PublicationDB>().GetItem(5);
            Assert.Equal(("Actividad física", true, true), (detail.Title, detail.IsHeaderImageVisible, detail.IsContentImageVisible));
            // The header and content images are stored in separate columns, and both must be
            // present for the detail to show them.
            Assert.NotEqual(stored.ImagenPrimaria, stored.ImagenSecundaria);
            Assert.NotEmpty(stored.ImagenSecundaria);

            // Picks the content image that carries a tap gesture, and tapping it opens the zoom
            // page.
            Ui.TapView(Ui.Find<Image>(i => i.Source == detail.ContentImage && i.GestureRecognizers.Count > 0));
            await Ui.WaitFor(() => Ui.Screen is ImageZoomView);
            // The zoom page shows the very same ImageSource object as the detail.
            Assert.Same(detail.ContentImage, Ui.Find<Image>(i => true).Source);
        }

        [Fact]
        public async Task NewsAsksAgainAfterNoHidesWomensTopicsFromAManAndKeepsTheFiveLatestPublications()
        {
            // Makes the next alert answer no, so the BMI prompt is declined this time.
            Xamarin.Forms.Forms.NextAlertAnswer = false;
            await Ui.LogIn("200001", "Jose2024");
            Ui.TapTile("News");
            await Ui.WaitFor(() => Ui.Printed.Contains("[Si/No] -> No"));
            Assert.IsType<MainMenuDetail>(Ui.Screen);
            Ui.TapTile("News");
            // Declining stored nothing, so the second tap asks again and, answered yes this time,
            // opens the calculator.
            await Ui.WaitFor(() => Ui.Screen is BodyMassCalculationView);
            await Ui.Screen.Navigation.PopAsync();

            // Sets a BMI below 25 directly through the session service, skipping the calculator.
            AppContainer.Container.Locate<ISessionService>().SetBMI(24.5);
            Ui.TapTile("News");
            await Ui.WaitFor(() => Ui.Screen is SectionsView);
            await Ui.TapRow<Catalog>(c => c.VALOR == "Hábitos saludables");
            await Ui.WaitFor(() => Ui.Screen is CatalogsView);
            var categories = Ui.Screen;
            await Ui.TapRow<Catalog>(c => c.VALOR == "Salud de la mujer");
            await Ui.WaitFor(() => Ui.Screen is PublicationsView);
            // For this member, the women's health category returns no rows, and the list shows its
            // empty-list message instead.
            Assert.Empty(await Ui.Rows<PublicationNR>());
            Assert.Equal("No se encontraron publicaciones, por favor intente más tarde", Ui.Find<Label>(l => l.AutomationId == "EmptyListError").Text);
            await Ui.Screen.Navigation.PopAsync();

            var table = new TableHelper<PublicationDB>();
            // Five locally saved rows are added so that the table is full before another
            // publication is opened.
            foreach (var id in new[] { 101, 102, 103, 104, 105 })
            {
                table.SaveItem(new PublicationDB { IdPublicacion = id, Titulo = "Guardada " + id });
            }
            await Ui.WaitFor(() => Ui.Screen == categories);
            await Ui.TapRow<Catalog>(c => c.VALOR == "Alimentación");
            await Ui.WaitFor(() => Ui.Screen is PublicationsView);
            var publications = Ui.Screen;
            // Opens the same publication twice, each time waiting for the content image before
            // returning to the list.
            for (var visit = 0; visit < 2; visit++)
            {
                await Ui.TapRow<PublicationNR>(p => p.TITULO == "El plato del bien comer");
                await Ui.WaitFor(() => (Ui.Screen.BindingContext as PublicationDetailViewModel)?.IsContentImageVisible == true);
                await Ui.Screen.Navigation.PopAsync();
                await Ui.WaitFor(() => Ui.Screen == publications);
            }

            // Counts every image request in this test's log; two are expected over both visits.
            Assert.Equal(2, Regex.Matches(Ui.Printed, "POST ImagenPublicacion").Count);
            // Only five rows are kept, newest first: saving publication 3 last pushes out 101, the
            // oldest of the saved rows.
            Assert.Equal(new[] { 3, 105, 104, 103, 102 }, table.GetItems().Select(p => p.IdPublicacion));
        }
    }
}
