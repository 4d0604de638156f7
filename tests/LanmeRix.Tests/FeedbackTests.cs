/*
 * Drives the feedback form opened from the Feedback tile. OpenFeedback waits until the type picker
 * holds four items, because setting SelectedIndex earlier would find nothing to select. The tests
 * check the stored message with its folio, that the first missing field is reported in the order
 * type, email, phone, and that a server refusal shows inline instead of an alert.
 */
using System.Threading.Tasks;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class FeedbackTests
    {
        [Fact]
        public async Task FeedbackAsksForTheMessageThenStoresItAndShowsTheFolio()
        {
            var feedback = await OpenFeedback();
            // Index 1 picks a message type; with the prefilled email and the typed phone, only the
            // message is missing.
            Ui.Find<Picker>(p => true).SelectedIndex = 1;
            Ui.Find<Entry>(e => e.AutomationId == "Phone").Text = "6865550123";
            Ui.Tap("Enviar");
            Assert.Equal("Debes de ingresar el mensaje que recibiremos.", feedback.ErrorText);

            Ui.Find<Editor>(e => e.AutomationId == "Message").Text = "La sala de espera no tiene agua.";
            Ui.Tap("Enviar");

            // Folio 1001 appears both in the alert and in the stored subject line, which also
            // quotes the message.
            await Ui.WaitFor(() => Ui.Printed.Contains("[alert] Mensaje Recibido, Folio #1001: "));
            Assert.Contains("Asunto: Mensaje recibido, folio #1001 | Recibimos tu queja: La sala de espera no tiene agua.", Ui.Printed);
            Assert.IsType<MainMenuDetail>(Ui.Screen);
        }

        [Fact]
        public async Task FeedbackShowsTheFirstMissingFieldAndTheServersRefusalInline()
        {
            var feedback = await OpenFeedback();
            Assert.Equal("maria.lopez@correo.example", feedback.Email);
            // Spaces alone pass the local message check, which is why the final tap below reaches
            // the server.
            Ui.Find<Editor>(e => e.AutomationId == "Message").Text = "   ";
            Ui.Tap("Enviar");
            Assert.Equal("Debes de ingresar el tipo de mensaje", feedback.ErrorText);

            Ui.Find<Picker>(p => true).SelectedIndex = 2;
            Ui.Find<Entry>(e => e.AutomationId == "Email").Text = "";
            Ui.Tap("Enviar");
            Assert.Equal("Debes de ingresar un correo electrónico", feedback.ErrorText);

            Ui.Find<Entry>(e => e.AutomationId == "Email").Text = "maria.lopez@correo.example";
            Ui.Tap("Enviar");
            Assert.Equal("Debes de ingresar un número telefónico", feedback.ErrorText);

            Ui.Find<Entry>(e => e.AutomationId == "Phone").Text = "6865550123";
            Ui.Tap("Enviar");
            // This wording lacks the "de" of the local message, so it is the server's refusal. It
            // arrives asynchronously and must be awaited, and the form stays open with no alert.
            await Ui.WaitFor(() => feedback.ErrorText == "Debes ingresar el mensaje que recibiremos.");
            Assert.IsType<FeedbackView>(Ui.Screen);
            Assert.DoesNotContain("[alert]", Ui.Printed);
        }

        private static async Task<FeedbackViewModel> OpenFeedback()
        {
            await Ui.LogIn();
            Ui.TapTile("Feedback");
            // Waiting for the four types keeps the tests from setting SelectedIndex on an empty
            // picker.
            await Ui.WaitFor(() => Ui.Screen is FeedbackView && Ui.Find<Picker>(p => true).Items.Count == 4);
            return Ui.ViewModel<FeedbackViewModel>();
        }
    }
}
