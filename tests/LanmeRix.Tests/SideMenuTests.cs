/*
 * Taps side-menu rows after login and checks what each one sets off: a browser, a map or the phone
 * launcher, seen through lines written to Ui.Printed, or the theme type now held in
 * Application.Current.Resources. The menu header's NavigationGroups supply the row titles for the
 * address group.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Themes;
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
            await Ui.LogIn();
            Ui.TapMenuRow("Acerca de");
            await Ui.WaitFor(() => Ui.Screen is AboutView);
            Assert.Equal("Versión 1.0", Ui.Find<Label>(l => l.AutomationId == "Version").Text);

            var links = Ui.Find<ListView>(l => true);
            // The first three rows of the list are the links, and each tap should log one browser
            // line, in row order.
            for (var row = 0; row < 3; row++)
            {
                links.NotifyRowTapped(row, null);
            }

            // Carriage returns are removed so that the newline-joined lines match whatever line
            // ending the log uses.
            Assert.Contains("[browser] https://www.facebook.com/example-institute/\n[browser] https://www.youtube.com/user/exampleinstitute\n[browser] https://www.institute.example/", Ui.Printed.Replace("\r", ""));
        }

        [Fact]
        public async Task PrivacyNoticeOpensWithItsNames()
        {
            await Ui.LogIn();
            Ui.TapMenuRow("Aviso de privacidad");
            await Ui.WaitFor(() => Ui.Screen is PrivacyView);
            Assert.Equal(("Aviso de privacidad", "Lic. Juan Pérez Gómez"), (Ui.Screen.Title, Ui.ViewModel<PrivacyViewModel>().Titular));
        }

        [Fact]
        public async Task EachAddressRowShowsTheHeadOfficeInTheMap()
        {
            await Ui.LogIn();
            // Every row of the address group opens the same map point, so the map line appears
            // once per row; three rows give 3.
            foreach (var row in Ui.MenuHeader().NavigationGroups.Single(g => g.Title == "Dirección (Oficinas):"))
            {
                Ui.TapMenuRow(row.Title);
            }

            Assert.Equal(3, Ui.Printed.Split('\n').Count(l => l.Trim() == "[map] 32.640267,-115.4717164 Oficinas Centrales"));
        }

        [Fact]
        public async Task HelpLineRowCallsTheHelpLine()
        {
            await Ui.LogIn();
            Ui.TapMenuRow("(000) 555 0100");
            // The launcher is given its own digits, not the row's displayed title.
            Assert.Contains("[launcher] tel:5550100100", Ui.Printed);
        }

        [Fact]
        public async Task DarkModeRowSwitchesTheThemeOnAndOff()
        {
            await Ui.LogIn();
            Assert.IsType<LightTheme>(Application.Current.Resources);
            // The same row toggles the theme: the first tap switches to dark, the second back to
            // light.
            Ui.TapMenuRow("Activar/Desactivar");
            Assert.IsType<DarkTheme>(Application.Current.Resources);
            Ui.TapMenuRow("Activar/Desactivar");
            Assert.IsType<LightTheme>(Application.Current.Resources);
        }
    }
}
