/*
 * Drives the account pages through the shared Ui helper. Every test first calls TestData.Launch,
 * so it starts from the launched app with the seeded affiliates. Each of the first four tests
 * trips one client check and asserts the inline ErrorText. It then fixes that field and taps
 * again, so the same test covers both validation and the server path. Results are read from
 * Ui.Printed, whose "[alert]", "[correo]" and "[api]" lines record alerts, sent mails and server
 * calls. The last two tests pin the order of the signup checks and show that server refusals stay
 * inline on their page, with no alert.
 */
using System.Threading.Tasks;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.Views.Authentication;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    /// <summary>
    /// The account jobs reached from the login page: create an account, recover the password,
    /// resend the activation mail and reactivate an account.
    /// </summary>
    public class AccountTests
    {
        [Fact]
        public async Task CreateAccountMakesAPendingAccountAndShowsTheActivationAlert()
        {
            // Relaunches on the seeded data before the first tap, so no state from an earlier test
            // is assumed.
            TestData.Launch();
            Ui.Tap("Crear cuenta");
            var signup = Ui.ViewModel<SignupViewModel>();
            signup.AffiliateNumber = "300001";
            signup.SerialNumber = "5500300001";
            signup.Phone = "6865550101";
            signup.Email = "Carlos.Hernandez@correo.example";
            // The confirmation differs from Email by one letter as well as by case, so the
            // mismatch message below comes from the letter, not the capitals.
            signup.EmailConfirmation = "carlos.hernandes@correo.example";
            // Ticks the box on the view itself, found by AutomationId "IsHuman"; the later refusal
            // test sets IsHuman on the view model directly.
            Ui.Find<CheckBox>(c => c.AutomationId == "IsHuman").IsChecked = true;
            Ui.Tap("Registrarme");
            // The tap is not awaited, so this check finishes before Tap returns and ErrorText is
            // already set.
            Assert.Equal("Los correos no coinciden", signup.ErrorText);

            // Now only the case differs from Email, and the signup goes through. The email
            // comparison therefore ignores case, and the alert names the address in lower case.
            signup.EmailConfirmation = "carlos.hernandez@correo.example";
            Ui.Tap("Registrarme");
            // The server call runs asynchronously, so the test waits for the return to LoginView
            // before reading the alert.
            await Ui.WaitFor(() => Ui.Screen is LoginView);
            Assert.Contains("[alert] Activar cuenta: Te enviamos un correo a carlos.hernandez@correo.example", Ui.Printed);

            // Any password works here because the account is still pending: the server refuses it
            // for activation, not for the password.
            var login = Ui.SubmitLogin("300001", "cualquiera");
            // AreViewsEnabled coming back together with a non-empty ErrorText marks the end of the
            // login attempt; either condition alone could match a state before the answer.
            await Ui.WaitFor(() => login.AreViewsEnabled && !string.IsNullOrEmpty(login.ErrorText));
            Assert.StartsWith("Tu cuenta aún no ha sido activada.", login.ErrorText);
        }

        [Fact]
        public async Task RecoverPasswordMailsANewOneAndNamesTheStoredEmail()
        {
            TestData.Launch();
            Ui.Tap("¿Olvidaste tu contraseña?");
            var recover = Ui.ViewModel<RecoverPasswordViewModel>();
            recover.NumAfiliacion = "100001";
            // An address with no "@" or domain fails the format check before any server call.
            recover.Email = "maria.lopez";
            Ui.Tap("Recuperar");
            Assert.Equal("Ingresa un correo electrónico válido", recover.ErrorText);

            // Email is cleared and SerialNumber given instead: recovery accepts the serial number
            // in place of the email. The mail then goes to the address already stored for
            // affiliate 100001, which the alert names.
            recover.Email = null;
            recover.SerialNumber = "5500100001";
            Ui.Tap("Recuperar");
            await Ui.WaitFor(() => Ui.Screen is LoginView);
            Assert.Contains("[correo] Para: maria.lopez@correo.example | Asunto: Recuperación de contraseña", Ui.Printed);
            Assert.Contains("[alert] Contraseña Actualizada: La contraseña ha sido actualizada exitosamente.", Ui.Printed);
            // The expected text keeps two spaces after the colon; Contains needs the printed alert
            // to match exactly.
            Assert.Contains("Fue enviado al siguiente correo electrónico:  maria.lopez@correo.example.", Ui.Printed);
        }

        [Fact]
        public async Task RequestActivationResendsTheMailOfThePendingAccount()
        {
            TestData.Launch();
            Ui.Tap("Solicitar correo de activación");
            var request = Ui.ViewModel<RequestActivationViewModel>();
            // A trailing "@" with no domain fails here; this page words the format error
            // differently from signup and recovery.
            request.Email = "patricia.flores@";
            Ui.Tap("Enviar");
            Assert.Equal("El correo electronico no tiene el formato correcto.", request.ErrorText);

            request.Email = "patricia.flores@correo.example";
            Ui.Tap("Enviar");
            // The wait keys on the alert line itself rather than on a screen change, and the mail
            // line is checked once the alert is there.
            await Ui.WaitFor(() => Ui.Printed.Contains("[alert] Solictud de Reenvio de Activacion: Te reenviamos el correo de activación a patricia.flores@correo.example."));
            Assert.Contains("[correo] Para: patricia.flores@correo.example | Asunto: Activa tu cuenta", Ui.Printed);
        }

        [Fact]
        public async Task ReactivateAccountMakesTheDisabledAccountActive()
        {
            TestData.Launch();
            Ui.Tap("Reactivar cuenta");
            var reactivate = Ui.ViewModel<ReactivateAccountViewModel>();
            reactivate.AffiliateNumber = "500001";
            reactivate.Email = "roberto.castro@correo.example";
            reactivate.EmailConfirmation = "roberto.castro@correo.example";
            Ui.Tap("Reactivar");
            // Affiliate number and both emails are filled, so the missing serial number is the
            // check that fails.
            Assert.Equal("Debes de ingresar el número de serie de tu credencial", reactivate.ErrorText);

            // 500001 is the seeded disabled account; once its serial number is given, the
            // reactivation goes through.
            reactivate.SerialNumber = "5500500001";
            Ui.Tap("Reactivar");
            await Ui.WaitFor(() => Ui.Printed.Contains("[alert] Reactivación de cuenta: Tu cuenta ha sido reactivada. Ya puedes iniciar sesión."));
            Assert.Contains("[correo] Para: roberto.castro@correo.example | Asunto: Cuenta reactivada", Ui.Printed);
        }

        [Fact]
        public void SignupChecksItsFieldsInTheFormsOrderBeforeCallingTheServer()
        {
            TestData.Launch();
            Ui.Tap("Crear cuenta");
            var signup = Ui.ViewModel<SignupViewModel>();
            // Each step fills one more field, and its message is the one expected from the next
            // failing check. Together the rows fix the order: affiliate, serial, phone present,
            // phone valid, email present, email format, confirmation present, then the checkbox.
            var steps = new (System.Action Fill, string Message)[]
            {
                (() => { }, "Debes de ingresar tu número de afiliación"),
                (() => signup.AffiliateNumber = "300001", "Debes de ingresar el número de serie de tu credencial"),
                (() => signup.SerialNumber = "5500300001", "Debes de ingresar tu número de teléfono"),
                (() => signup.Phone = "686-555", "Debes de ingresar un número de teléfono válido"),
                (() => signup.Phone = "6865550101", "Debes de ingresar tu correo electrónico"),
                (() => signup.Email = "carlos@", "Ingresa un correo electrónico válido"),
                (() => signup.Email = "carlos@correo.example", "Debes de confirmar tu correo electrónico"),
                (() => signup.EmailConfirmation = "CARLOS@correo.example", "Debes de seleccionar la casilla"),
            };
            // Deconstructs each tuple into the action and its expected message; the actions change
            // the same signup view model, so later steps build on earlier ones.
            foreach (var (fill, message) in steps)
            {
                fill();
                // Tapping after each fill shows that one check fails at a time and that it is the
                // first unmet one in form order.
                Ui.Tap("Registrarme");
                Assert.Equal(message, signup.ErrorText);
            }

            // The page is never disabled, and no "[api]" line is printed, so all eight checks run
            // before any server call.
            Assert.True(signup.AreViewsEnabled);
            Assert.DoesNotContain("[api]", Ui.Printed);
        }

        [Fact]
        public async Task RefusalsOfTheServerShowInlineAndKeepThePage()
        {
            TestData.Launch();
            Ui.Tap("Crear cuenta");
            var signup = Ui.ViewModel<SignupViewModel>();
            (signup.AffiliateNumber, signup.SerialNumber, signup.Phone) = ("100001", "5500100001", "6865550111");
            (signup.Email, signup.EmailConfirmation, signup.IsHuman) = ("otra@correo.example", "otra@correo.example", true);
            // 100001 already has an account, so the server refuses. Its text lands in ErrorText,
            // and the screen stays on SignupView.
            Ui.Tap("Registrarme");
            // Waiting for the views to be enabled again and an error to be set catches the end of
            // the server round trip.
            await Ui.WaitFor(() => signup.AreViewsEnabled && !string.IsNullOrEmpty(signup.ErrorText));
            // Comparing one tuple checks the message and the page type together in a single
            // assertion.
            Assert.Equal(("El afiliado ya tiene una cuenta registrada.", typeof(SignupView)), (signup.ErrorText, Ui.Screen.GetType()));

            // Goes back to login through its link text and then on to recovery, without
            // relaunching.
            Ui.Tap("¿Ya tienes cuenta? Inicia sesión");
            Ui.Tap("¿Olvidaste tu contraseña?");
            var recover = Ui.ViewModel<RecoverPasswordViewModel>();
            (recover.NumAfiliacion, recover.SerialNumber) = ("100001", "5500100002");
            // The serial number 5500100002 does not belong to affiliate 100001's credential, so
            // the server answers with the mismatch message.
            Ui.Tap("Recuperar");
            await Ui.WaitFor(() => recover.AreViewsEnabled && !string.IsNullOrEmpty(recover.ErrorText));
            Assert.Equal(("El número de serie no corresponde a la credencial del afiliado.", typeof(RecoverPasswordView)), (recover.ErrorText, Ui.Screen.GetType()));
            // A serial number with a letter in it gets a different answer: the request to enter
            // the serial number and/or the email.
            recover.SerialNumber = "55001x";
            Ui.Tap("Recuperar");
            // The wait accepts only this exact text, so it can't end on the previous mismatch
            // message that is still in ErrorText.
            await Ui.WaitFor(() => recover.AreViewsEnabled && recover.ErrorText == "Debes ingresar el número de serie y/o el correo electrónico.");

            // This login link is a Label, reached by its AutomationId "LoginLink" and tapped
            // through TapView.
            Ui.TapView(Ui.Find<Label>(l => l.AutomationId == "LoginLink"));
            Ui.Tap("Solicitar correo de activación");
            var request = Ui.ViewModel<RequestActivationViewModel>();
            // With Email left empty, the tap gets the server's no-account message rather than the
            // format message from the earlier test.
            Ui.Tap("Enviar");
            await Ui.WaitFor(() => request.AreViewsEnabled && !string.IsNullOrEmpty(request.ErrorText));
            Assert.Equal(("No existe una cuenta registrada con ese correo electrónico.", typeof(RequestActivationView)), (request.ErrorText, Ui.Screen.GetType()));

            Ui.Tap("Iniciar sesión");
            Ui.Tap("Reactivar cuenta");
            var reactivate = Ui.ViewModel<ReactivateAccountViewModel>();
            (reactivate.AffiliateNumber, reactivate.SerialNumber) = ("200001", "5500200001");
            (reactivate.Email, reactivate.EmailConfirmation) = ("jose.ramirez@correo.example", "jose.ramirez@correo.example");
            // 200001 is an active account, so the server refuses to reactivate it.
            Ui.Tap("Reactivar");
            await Ui.WaitFor(() => reactivate.AreViewsEnabled && !string.IsNullOrEmpty(reactivate.ErrorText));
            Assert.Equal(("Tu cuenta no está deshabilitada.", typeof(ReactivateAccountView)), (reactivate.ErrorText, Ui.Screen.GetType()));
            // None of the four refusals raised an alert; each showed only inline on its page.
            Assert.DoesNotContain("[alert]", Ui.Printed);
        }
    }
}
