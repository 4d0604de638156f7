/*
 * Follows the violet point section. OpenSurvey logs in and reaches the survey, whose answers are
 * radio buttons, two per question. The tests then save, check the alerts and the POST line in
 * Ui.Printed, and move on through the city directory, a city's points and one point's phones.
 * Going back uses PopAsync, so the order of the page stack matters.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.ViewModels.AffiliateServices.VioletPoint;
using LanmeRix.Views.AffiliateServices.VioletPoint;
using Xamarin.Forms;
using Xunit;
using VioletPointRow = LanmeRix.Models.NetworkResponses.VioletPoint;

namespace LanmeRix.Tests
{
    public class VioletPointTests
    {
        [Fact]
        public async Task SurveyIsStoredOnlyWhenCompleteTheDirectoryPairsPhonesAnd911Dials()
        {
            await OpenSurvey();
            var answers = Ui.All<RadioButton>();
            // Checks the second option of each of the first 15 questions, leaving the last
            // question (radios 30 and 31) unanswered so that saving reports the survey incomplete.
            for (var question = 0; question < 15; question++)
            {
                answers[2 * question + 1].IsChecked = true;
            }
            Ui.Tap("Guardar");
            await Ui.WaitFor(() => Ui.Printed.Contains("[alert] Encuesta incompleta"));
            // Answers the last question; with the confirmation answered yes, the survey is posted
            // and the app returns to the section page.
            answers[31].IsChecked = true;
            Ui.Tap("Guardar");
            await Ui.WaitFor(() => Ui.Screen is VioletPointView);
            Assert.Contains("[api] POST EnviarEncuestaVioleta 200", Ui.Printed);
            Assert.Contains("[alert] Información Guardada: Se guardo con éxito la encuesta", Ui.Printed);

            Ui.Tap("Directorio Violeta");
            await Ui.WaitFor(() => Ui.Screen is VioletDirectoryCityView);
            Ui.Tap("Tijuana");
            await Ui.WaitFor(() => Ui.Screen is VioletDirectoryView);
            // Tijuana's second point is inactive.
            Assert.Equal(new[] { "Instituto Municipal de la Mujer Tijuana" }, (await Ui.Rows<VioletPointRow>()).Select(p => p.Institucion));
            await Ui.TapRow<VioletPointRow>(p => true);
            await Ui.WaitFor(() => Ui.Screen is DetailVioletPointView);
            var phones = Ui.ViewModel<DetailVioletPointViewModel>().Marcados;
            // Each phone pairs a formatted title with a digits-only subtitle, and tapping a row
            // dials the digits.
            Assert.Equal(new[] { ("(664)5550160", "6645550160"), ("(664)5550161", "6645550161") }, phones.Select(p => (p.Title, p.Subtitle)));
            Ui.Find<ListView>(l => l.ItemsSource == phones).NotifyRowTapped(1, null);
            Assert.Contains("[launcher] tel:6645550161", Ui.Printed);

            // Three pops leave the phone detail, the points list and the city list, returning to
            // VioletPointView.
            for (var page = 0; page < 3; page++)
            {
                await Ui.Screen.Navigation.PopAsync();
            }
            Ui.Tap("Llamar al 911");
            Assert.Contains("[launcher] tel:911", Ui.Printed);
        }

        [Fact]
        public async Task DecliningTheSurveySendsNothingAndACityWithoutPointsSaysSo()
        {
            await OpenSurvey();
            // Picks the first option of every question (the even indexes), which completes the
            // survey.
            foreach (var answer in Ui.All<RadioButton>().Where((radio, index) => index % 2 == 0))
            {
                answer.IsChecked = true;
            }
            // Declines the confirmation, so nothing is sent and the survey page stays open.
            Xamarin.Forms.Forms.NextAlertAnswer = false;
            Ui.Tap("Guardar");
            // AreViewsEnabled turning true marks the end of the save handling.
            await Ui.WaitFor(() => Ui.ViewModel<VioletPointSurveyViewModel>().AreViewsEnabled);
            Assert.Contains("[alert] Guardar Encuesta: ¿Seguro/a que quieres guardar la siguiente información? [Si/No] -> No", Ui.Printed);
            Assert.DoesNotContain("EnviarEncuestaVioleta", Ui.Printed);
            Assert.IsType<VioletPointSurveyView>(Ui.Screen);

            await Ui.Screen.Navigation.PopAsync();
            Ui.Tap("Directorio Violeta");
            await Ui.WaitFor(() => Ui.Screen is VioletDirectoryCityView);
            Ui.Tap("Rosarito");
            await Ui.WaitFor(() => Ui.Screen is VioletDirectoryView);
            // A city without points gets an empty list along with the error message.
            Assert.Empty(await Ui.Rows<VioletPointRow>());
            Assert.Equal("No se pudo obtener la información de los puntos violetas.", Ui.Find<Label>(l => l.AutomationId == "EmptyListError").Text);
        }

        private static async Task OpenSurvey()
        {
            await Ui.LogIn();
            Ui.TapTile("VioletPoint");
            await Ui.WaitFor(() => Ui.Screen is VioletPointView);
            Ui.Tap("Encuesta");
            await Ui.WaitFor(() => Ui.Screen is VioletPointSurveyView);
        }
    }
}
