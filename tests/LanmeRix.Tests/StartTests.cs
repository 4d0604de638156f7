/*
 * Checks what a launch produces: the first page for each session state, the permission request on
 * an older Android level, and that both the app's container and Xamarin.Forms DependencyService
 * resolve every platform service. TestData.Launch returns the page shown, and keepData: true keeps
 * stored session data across the relaunch.
 */
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.AppInfo;
using LanmeRix.Services.Badge;
using LanmeRix.Services.Brightness;
using LanmeRix.Services.Calendar;
using LanmeRix.Services.Display;
using LanmeRix.Services.Loading;
using LanmeRix.Services.Message;
using LanmeRix.Services.Network.Firebase;
using LanmeRix.Services.Orientation;
using LanmeRix.Services.Session;
using LanmeRix.Services.StepCounter;
using LanmeRix.Services.Widget;
using LanmeRix.Views.Authentication;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchShowsLoginWithoutSessionAndTheMainMenuWithOne()
        {
            Assert.IsType<LoginView>(TestData.Launch());

            // Storing a session directly, without the login screen, is enough for the next launch
            // to skip login.
            AppContainer.Container.Locate<ISessionService>().SaveLoginSession("100001", "Maria2024", new AffiliateSession { Nombre = "María" });
            Assert.IsType<MainMenuDetail>(TestData.Launch(keepData: true));
            // The returned page is the detail, while the application's MainPage is the master page
            // that wraps it.
            Assert.IsType<MainMenuMaster>(Application.Current.MainPage);
        }

        [Fact]
        public void LaunchOnAndroid10AsksForThePermissions()
        {
            // API level 29 is Android 10. The level is a static shared by every test, so finally
            // restores it even if Launch throws.
            Android.OS.Build.VERSION.SdkInt = (Android.OS.BuildVersionCodes)29;
            try
            {
                TestData.Launch();
            }
            finally
            {
                Android.OS.Build.VERSION.SdkInt = Android.OS.BuildVersionCodes.Tiramisu;
            }

            // At this level the app requests the foreground-service and coarse-location
            // permissions, in this order.
            Assert.Contains("[permissions] android.permission.FOREGROUND_SERVICE, android.permission.ACCESS_COARSE_LOCATION", Ui.Printed);
        }

        [Fact]
        public void EveryAndroidServiceResolves()
        {
            TestData.Launch();
            var container = AppContainer.Container;
            Assert.NotNull(container.Locate<IWidgetService>());
            Assert.NotNull(container.Locate<ILoadingService>());
            Assert.NotNull(container.Locate<IMessageService>());
            Assert.NotNull(container.Locate<IOrientationService>());
            Assert.NotNull(container.Locate<IStepCounterHelper>());
            Assert.NotNull(container.Locate<INotificationTopics>());
            Assert.NotNull(container.Locate<IBrightnessService>());
            Assert.NotNull(container.Locate<ICalendarService>());
            Assert.NotNull(container.Locate<IAppInfo>());
            Assert.NotNull(container.Locate<IBadgeService>());
            // These come from DependencyService rather than the container, so the brightness and
            // badge services must resolve both ways.
            Assert.NotNull(DependencyService.Get<IDisplay>());
            Assert.NotNull(DependencyService.Get<IBrightnessService>());
            Assert.NotNull(DependencyService.Get<IBadgeService>());
        }
    }
}
