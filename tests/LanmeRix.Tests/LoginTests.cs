/*
 * Checks the log-in page. A good log-in fills the menu header with the profile and stores members
 * 100001 and 100002 offline. Each missing or wrong input keeps the login view with its own
 * message: the number is checked before the password, and the server's refusal comes last.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.Views.Authentication;
using Xunit;

namespace LanmeRix.Tests
{
    public class LoginTests
    {
        [Fact]
        public async Task LogInEntersTheMainMenuWithTheProfileAndStoresTheFamily()
        {
            await Ui.LogIn();
            var header = Ui.MenuHeader();
            Assert.Equal(("100001", "María López García", "Clínica Hospital Mexicali"), (header.AffiliateNumber, header.Username, header.MedicalUnit));
            // The numbers are sorted before comparing, so the stored order does not matter.
            Assert.Equal(new[] { 100001, 100002 }, new TableHelper<OfflineAffiliate>().GetItems().Select(a => a.NumAfiliacion).OrderBy(n => n));
        }

        [Fact]
        public async Task LogInStaysOnTheLoginPageWithTheMessageOfEachMistake()
        {
            TestData.Launch();
            var login = Ui.ViewModel<LoginViewModel>();
            Ui.Tap("Iniciar sesión");
            Assert.Equal("Debes de ingresar tu número de afiliación", login.ErrorText);

            // Setting the view model's property directly, not the entry, is enough for the next
            // tap to see it.
            login.AffiliateNumber = "100001";
            Ui.Tap("Iniciar sesión");
            Assert.Equal("Debes de ingresar tu contraseña", login.ErrorText);

            login.Password = "Maria2023";
            Ui.Tap("Iniciar sesión");
            // The wrong password is only rejected once the server answers, so the test waits until
            // the views are enabled again and a message is set.
            await Ui.WaitFor(() => login.AreViewsEnabled && login.ErrorText != string.Empty);
            Assert.StartsWith("La contraseña es incorrecta.", login.ErrorText);
            Assert.IsType<LoginView>(Ui.Screen);
        }
    }
}
