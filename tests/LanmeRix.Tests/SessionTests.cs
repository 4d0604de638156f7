/*
 * Runs the session jobs through the side menu and the login page. State is read back from
 * ISessionService, from the widget and alert lines in Ui.Printed, and from the view models.
 * Logging out, then relaunching with keepData: true, shows what lasts between starts: the
 * affiliation number stays while the profile and password are cleared, and remembered credentials
 * refill the login until the switch is turned off. The password change is checked field by field
 * in order, then against the server, and then through its effect on the next login.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Services.Session;
using LanmeRix.Themes;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.Authentication;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    /// <summary>
    /// The session jobs: log out and change the password from the side menu, and what the next
    /// start keeps (session, remembered credentials) and the theme switch of the login page.
    /// </summary>
    public class SessionTests
    {
        [Fact]
        public async Task LogOutReturnsToLoginAndClearsTheSessionKeys()
        {
            await Ui.LogIn();
            Ui.TapMenuRow("Cerrar sesión");

            Assert.IsType<LoginView>(Ui.Screen);
            var session = AppContainer.Container.Locate<ISessionService>();
            Assert.False(session.IsLoggedIn());
            // Every profile key reads back as an empty string after logout.
            Assert.Equal(("", "", "", "", ""), (session.GetName(), session.GetEmail(), session.GetImageData(), session.GetCredentialName(), session.GetMedicalUnitName()));
            // The affiliation number survives logout, while the password is cleared.
            Assert.Equal(("100001", ""), (session.GetAffiliationNumber(), session.GetPassword()));
            // Takes the last "[widget]" line, since earlier ones were written while logged in, and
            // expects it to show the credential widget with two empty values.
            Assert.EndsWith("CredentialWidget: '', ''", Ui.Printed.Split('\n').Last(l => l.StartsWith("[widget]")).TrimEnd());
        }

        [Fact]
        public async Task ChangePasswordMakesTheNextLoginNeedTheNewOne()
        {
            await Ui.LogIn();
            Ui.TapMenuRow("Cambiar Contraseña");
            var change = Ui.ViewModel<ChangePasswordViewModel>();
            change.PasswordAnterior = "Maria2024";
            change.PasswordNuevo = "Maria2025";
            // The confirmation differs only in letter case, and that alone is enough to fail the
            // match check.
            change.ConfPasswordNuevo = "maria2025";
            Ui.Tap("Actualizar");
            Assert.Equal("La contraseña nueva y su confirmación no son iguales", change.ErrorText);

            change.ConfPasswordNuevo = "Maria2025";
            Ui.Tap("Actualizar");
            // After a successful change, the app returns to the main menu and shows a confirmation
            // alert.
            await Ui.WaitFor(() => Ui.Screen is MainMenuDetail);
            Assert.Contains("[alert] Cambio de Contraseña: Tu contraseña ha sido actualizada.", Ui.Printed);

            Ui.TapMenuRow("Cerrar sesión");
            // The old password must now fail. The poll waits until the views are enabled again and
            // an error is set, which marks the request as finished.
            var login = Ui.SubmitLogin("100001", "Maria2024");
            await Ui.WaitFor(() => login.AreViewsEnabled && !string.IsNullOrEmpty(login.ErrorText));
            Assert.StartsWith("La contraseña es incorrecta.", login.ErrorText);

            login.Password = "Maria2025";
            Ui.Tap("Iniciar sesión");
            await Ui.WaitFor(() => Ui.Screen is MainMenuDetail);
        }

        [Fact]
        public async Task ChangePasswordChecksEachFieldThenShowsTheServersRefusal()
        {
            await Ui.LogIn();
            Ui.TapMenuRow("Cambiar Contraseña");
            var change = Ui.ViewModel<ChangePasswordViewModel>();
            // Each step fills one more field and expects the error for the next missing one, so
            // the checks run in field order: current, new, then confirmation.
            var steps = new (System.Action Fill, string Message)[]
            {
                (() => { }, "Falta Contraseña Actual"),
                (() => change.PasswordAnterior = "Maria2023", "Falta Contraseña Nueva"),
                (() => change.PasswordNuevo = "Maria2025", "Falta Confirmación de Contraseña Nueva"),
            };
            foreach (var (fill, message) in steps)
            {
                fill();
                Ui.Tap("Actualizar");
                Assert.Equal(message, change.ErrorText);
            }

            change.ConfPasswordNuevo = "Maria2025";
            Ui.Tap("Actualizar");
            await Ui.WaitFor(() => change.AreViewsEnabled && !string.IsNullOrEmpty(change.ErrorText));
            // The server refuses the wrong current password; the page stays open and no alert is
            // shown, as the next line checks.
            Assert.Equal(("La contraseña actual es incorrecta.", typeof(ChangePasswordView)), (change.ErrorText, Ui.Screen.GetType()));
            Assert.DoesNotContain("[alert]", Ui.Printed);
        }

        [Fact]
        public async Task AStoredSessionOpensTheMainMenuAtTheNextStart()
        {
            await Ui.LogIn("200001", "Jose2024");
            // A relaunch that keeps the stored data goes straight to the main menu, whose header
            // shows the stored name.
            Assert.IsType<MainMenuDetail>(TestData.Launch(keepData: true));
            Assert.Equal("José Ramírez Torres", Ui.MenuHeader().Username);
        }

        [Fact]
        public async Task RememberedCredentialsFillTheLoginAtTheNextStartUntilTurnedOff()
        {
            TestData.Launch();
            // The switch is set on the login page before logging in, so Ui.LogIn is told not to
            // launch again.
            Ui.Find<Switch>(s => s.AutomationId == "RememberCredentials").IsToggled = true;
            await Ui.LogIn(launch: false);
            Ui.TapMenuRow("Cerrar sesión");

            TestData.Launch(keepData: true);
            var login = Ui.ViewModel<LoginViewModel>();
            Assert.Equal((true, "100001", "Maria2024"), (login.RememberCredentials, login.AffiliateNumber, login.Password));

            Ui.Find<Switch>(s => s.AutomationId == "RememberCredentials").IsToggled = false;
            TestData.Launch(keepData: true);
            login = Ui.ViewModel<LoginViewModel>();
            // With the switch turned off, the next start leaves both fields null and the stored
            // affiliation number empty, unlike a plain logout.
            Assert.Equal((false, null, null), (login.RememberCredentials, login.AffiliateNumber, login.Password));
            Assert.Equal("", AppContainer.Container.Locate<ISessionService>().GetAffiliationNumber());
        }

        [Fact]
        public void TheLoginThemeSwitchSwapsLightAndDark()
        {
            TestData.Launch();
            var themeSwitch = Ui.Find<Switch>(s => s.AutomationId == "SwitchMode");
            // A launch starts in the light theme, and the switch replaces the whole
            // Application.Current.Resources dictionary with the other theme type.
            Assert.IsType<LightTheme>(Application.Current.Resources);

            themeSwitch.IsToggled = true;
            Assert.IsType<DarkTheme>(Application.Current.Resources);

            themeSwitch.IsToggled = false;
            Assert.IsType<LightTheme>(Application.Current.Resources);
        }
    }
}
