using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Themes;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class SideMenuTests
    {
        [Fact]
        public async Task AboutShowsTheVersionAndOpensEachLinkInTheBrowser()
        {
            await LogIn();
            TapRow("Otros Datos", 0);
            await Ui.WaitFor(() => Ui.Screen is AboutView);
            Assert.Equal("Versión 1.0", Ui.Find<Label>(l => l.AutomationId == "Version").Text);

            var links = Ui.Find<ListView>(l => true);
            for (var row = 0; row < 3; row++)
            {
                links.NotifyRowTapped(row, null);
            }

            Assert.Contains("[browser] https://www.facebook.com/example-institute/\n[browser] https://www.youtube.com/user/exampleinstitute\n[browser] https://www.institute.example/", Ui.Printed.Replace("\r", ""));
        }

        [Fact]
        public async Task PrivacyNoticeOpensWithItsNames()
        {
            await LogIn();
            TapRow("Otros Datos", 1);
            await Ui.WaitFor(() => Ui.Screen is PrivacyView);
            Assert.Equal(("Aviso de privacidad", "Lic. Juan Pérez Gómez"), (Ui.Screen.Title, Ui.ViewModel<PrivacyViewModel>().Titular));
        }

        [Fact]
        public async Task EachAddressRowShowsTheHeadOfficeInTheMap()
        {
            await LogIn();
            for (var row = 0; row < 3; row++)
            {
                TapRow("Dirección (Oficinas):", row);
            }

            Assert.Equal(3, Ui.Printed.Split('\n').Count(l => l.Trim() == "[map] 32.640267,-115.4717164 Oficinas Centrales"));
        }

        [Fact]
        public async Task HelpLineRowCallsTheHelpLine()
        {
            await LogIn();
            TapRow("Teléfono de Atención", 0);
            Assert.Contains("[launcher] tel:5550100100", Ui.Printed);
        }

        [Fact]
        public async Task DarkModeRowSwitchesTheThemeOnAndOff()
        {
            await LogIn();
            Assert.IsType<LightTheme>(Application.Current.Resources);
            TapRow("Modo Oscuro", 0);
            Assert.IsType<DarkTheme>(Application.Current.Resources);
            TapRow("Modo Oscuro", 0);
            Assert.IsType<LightTheme>(Application.Current.Resources);
        }

        private static async Task LogIn()
        {
            TestData.Launch();
            var login = Ui.ViewModel<LoginViewModel>();
            login.AffiliateNumber = "100001";
            login.Password = "Maria2024";
            Ui.Tap("Iniciar sesión");
            await Ui.WaitFor(() => Ui.Screen is MainMenuDetail);
        }

        /// <summary>Taps a row of the side menu as its list does.</summary>
        private static void TapRow(string group, int row)
        {
            var menu = (MainMenuMaster)Application.Current.MainPage;
            var groups = ((MainMenuMasterViewModel)menu.BindingContext).NavigationGroups;
            var index = groups.IndexOf(groups.First(g => g.Title == group));
            ((ListView)((ContentPage)menu.Master).Content).NotifyRowTapped(index, row, null);
        }
    }
}
