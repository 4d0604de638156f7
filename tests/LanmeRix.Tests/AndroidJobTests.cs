/*
 * Exercises the jobs Android starts outside the pages by calling their entry points directly.
 * Pushes go to MyFirebaseMessagingService, token refreshes to MyFirebaseIIDService and boots to
 * BootReceiver. Notification taps are replayed through Instrumentation. Process-wide state (the
 * push token, the LANMERIX_STEPS variable and the UI mode) is changed inside try/finally and put
 * back there, so later tests see the defaults. Results are read from the tagged lines of
 * Ui.Printed and from services located in AppContainer.Container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Firebase.Iid;
using Firebase.Messaging;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Droid;
using LanmeRix.Droid.Services.Firebase;
using LanmeRix.Droid.StepCounter;
using LanmeRix.Services.Session;
using LanmeRix.Services.StepCounter;
using LanmeRix.Themes;
using LanmeRix.Views.Credential;
using LanmeRix.Views.Family;
using LanmeRix.Views.MainMenu;
using Plugin.CurrentActivity;
using Xunit;
using XApplication = Xamarin.Forms.Application;

namespace LanmeRix.Tests
{
    /// <summary>
    /// The jobs Android starts outside the pages: a push and a tap on its notification, a new push
    /// token, the credential widget, the step service, the brightness on resume and sleep, and the
    /// night theme.
    /// </summary>
    public class AndroidJobTests
    {
        [Fact]
        public async Task APushShowsANotificationWhoseTapOpensTheDialogOfId1001()
        {
            await Ui.LogIn();
            // The "1001" id is the one the later test shows to open a dialog when its notification
            // is tapped.
            Push("1001", "Constancia lista", "Ya puedes descargarla");
            // Splits the log into lines and matches only the prefix and the title: body suffix;
            // TrimEnd drops trailing whitespace on a line.
            Assert.Contains(Ui.Printed.Split('\n'), l => l.StartsWith("[notification] ") && l.TrimEnd().EndsWith(" Constancia lista: Ya puedes descargarla"));

            // Delivers the tap's intent to the current activity, as when the notification is
            // tapped while the app is open.
            new Instrumentation().CallActivityOnNewIntent(CrossCurrentActivity.Current.Activity, LastNotificationTap());
            Assert.Contains("[dialog] Constancia lista: Ya puedes descargarla [OK]", Ui.Printed);
        }

        [Fact]
        public async Task OnlyId1001ShowsADialogWhetherTheAppRunsOrNot()
        {
            await Ui.LogIn();
            Push("7", "Campaña", "Vacunación gratuita");
            // A tap on the id "7" notification while the app runs; the final assertion shows it
            // opened no dialog.
            new Instrumentation().CallActivityOnNewIntent(CrossCurrentActivity.Current.Activity, LastNotificationTap());

            Push("1001", "Receta lista", "Pasa por tus medicamentos");
            // A new MainActivity created with the tap intent plays the app being started from the
            // notification. The dialog appears later, hence the WaitFor.
            new Instrumentation().CallActivityOnCreate(new MainActivity { Intent = LastNotificationTap() }, null);
            await Ui.WaitFor(() => Ui.Printed.Contains("[dialog] Receta lista: Pasa por tus medicamentos [OK]"));
            Assert.DoesNotContain("[dialog] Campaña", Ui.Printed);
        }

        [Fact]
        public async Task ANewPushTokenIsKeptAndSentAtTheNextLogin()
        {
            await Ui.LogIn();
            // The first login makes no GuardarTokenFirebase call; the login after the refresh is
            // compared with it.
            Assert.DoesNotContain("GuardarTokenFirebase", Ui.Printed);
            // Logging out first means the refreshed token is sent by a fresh login.
            Ui.TapMenuRow("Cerrar sesión");

            // The token lives on a process-wide instance, so the finally block restores
            // "local-device-token" even if OnTokenRefresh throws.
            FirebaseInstanceId.Instance.Token = "token-nuevo";
            try
            {
                new MyFirebaseIIDService().OnTokenRefresh();
            }
            finally
            {
                FirebaseInstanceId.Instance.Token = "local-device-token";
            }

            // The refreshed token is kept in the session service before any login uses it.
            Assert.Equal("token-nuevo", AppContainer.Container.Locate<ISessionService>().GetFirebaseToken());
            // launch: false logs in on the running app, so the token stored above is still there
            // to send.
            await Ui.LogIn(launch: false);
            Assert.Contains("[api] POST GuardarTokenFirebase 200", Ui.Printed);
        }

        [Fact]
        public async Task TheCredentialWidgetFollowsLoginPickAndLogout()
        {
            await Ui.LogIn("200001", "Jose2024");
            // Three widget writes are expected below: the login's own member, the picked member
            // and the blank after logout.
            Ui.TapTile("Credential");
            await Ui.Pick(200002);

            // Her contact was never confirmed, so its page comes before the credential.
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            Ui.TapMenuRow("Cerrar sesión");

            var widget = Ui.Printed.Split('\n').Where(l => l.StartsWith("[widget]")).Select(l => l.TrimEnd()).ToList();
            // Exactly three: opening ContactView and the other screens adds no widget line.
            Assert.Equal(3, widget.Count);
            Assert.EndsWith("'José Ramírez Torres', '200001'", widget[0]);
            Assert.EndsWith("'Lucía Núñez Vega', '200002'", widget[1]);
            // Logout clears both widget fields to empty strings.
            Assert.EndsWith("CredentialWidget: '', ''", widget[2]);
        }

        [Fact]
        public void TheStepServiceCountsTodaysStepsFromTheLaunchAndAfterABoot()
        {
            // LANMERIX_STEPS sets the step counter reading for this run and is cleared in finally.
            Environment.SetEnvironmentVariable("LANMERIX_STEPS", "1200");
            try
            {
                TestData.Launch();
                // With a counter reading present, launch starts the step service in the
                // foreground.
                Assert.Contains("[service] start LanmeRix.Droid.StepCounter.StepCounterService (foreground)", Ui.Printed);
                var steps = AppContainer.Container.Locate<IStepCounterHelper>();
                Assert.Equal(1200, steps.GetSteps());

                // The phone restarts: its services stop, and its counter counts again from 0.
                Application.Context.StopService(new Intent(Application.Context, typeof(StepCounterService)));
                // After the reboot the counter reads 300 again. BootReceiver restarts the service,
                // and the total for today becomes 1200 + 300 = 1500: the new reading is added to
                // what was saved, not put in its place.
                Environment.SetEnvironmentVariable("LANMERIX_STEPS", "300");
                new BootReceiver().OnReceive(Application.Context, new Intent(Intent.ActionBootCompleted));
                Assert.Equal(1500, steps.GetSteps());
                // Single shows that both readings went into one StepEntry row, keyed by today's
                // DayOfYear and Year.
                var today = AppContainer.Container.Locate<ITableHelper<StepEntry>>().GetItems().Single();
                Assert.Equal((DateTime.Today.DayOfYear, DateTime.Today.Year), (today.DayOfYear, today.Year));
            }
            finally
            {
                // The receiver started the service again, so it is stopped here as well as before
                // the reboot.
                Application.Context.StopService(new Intent(Application.Context, typeof(StepCounterService)));
                Environment.SetEnvironmentVariable("LANMERIX_STEPS", null);
            }
        }

        [Fact]
        public void APhoneWithoutAStepSensorStartsNoStepService()
        {
            TestData.Launch();
            new BootReceiver().OnReceive(Application.Context, new Intent(Intent.ActionBootCompleted));

            // With LANMERIX_STEPS unset, neither the launch nor a boot starts StepCounterService,
            // and the helper reports no counter.
            Assert.DoesNotContain("StepCounterService", Ui.Printed);
            Assert.False(AppContainer.Container.Locate<IStepCounterHelper>().IsStepCounterAvailable());
        }

        [Fact]
        public async Task TheCredentialOnTopGetsFullBrightnessOnResumeAndSleepRestoresTheSystems()
        {
            await Ui.LogIn();
            Ui.TapTile("Credential");
            await Ui.Pick(100001);
            await Ui.WaitFor(() => Ui.Screen is ElectronicCredentialView);

            // With the credential on top, sleep gives the brightness back to the system and resume
            // sets it to 1.
            Assert.Equal(new[] { "[brightness] system", "[brightness] 1" }, SleepAndResume());

            await Ui.Screen.Navigation.PopAsync();
            // Once the credential page is popped, sleep and resume print no brightness lines.
            Assert.Empty(SleepAndResume());
        }

        [Fact]
        public void NightModeGivesTheDarkThemeAndDayModeTheLightOne()
        {
            // The configuration object is shared, so UiMode is set back to NightNo in finally even
            // if the assertion fails.
            var configuration = Application.Context.Resources.Configuration;
            configuration.UiMode = UiMode.NightYes;
            try
            {
                TestData.Launch();
                // Both the resource dictionary type and App.AppTheme are checked, since launch
                // picks the theme from UiMode.
                Assert.Equal((typeof(DarkTheme), App.Themes.Dark), (XApplication.Current.Resources.GetType(), App.AppTheme));
            }
            finally
            {
                configuration.UiMode = UiMode.NightNo;
            }

            // A second launch after the restore reads day mode and gives the light theme.
            TestData.Launch();
            Assert.Equal((typeof(LightTheme), App.Themes.Light), (XApplication.Current.Resources.GetType(), App.AppTheme));
        }

        /// <summary>
        /// Builds a data-only RemoteMessage with keys id, title and body and hands it straight to
        /// the service's receive callback.
        /// </summary>
        private static void Push(string id, string title, string body) =>
            new MyFirebaseMessagingService().OnMessageReceived(new RemoteMessage(
                new Dictionary<string, string> { ["id"] = id, ["title"] = title, ["body"] = body }, null));

        /// <summary>The system sends the app to sleep and back; returns the brightness changes.</summary>
        private static IEnumerable<string> SleepAndResume()
        {
            // Records the log length so that only lines printed by this sleep and resume are
            // returned.
            var before = Ui.Printed.Length;
            XApplication.Current.SendSleep();
            XApplication.Current.SendResume();
            return Ui.Printed.Substring(before).Split('\n').Where(l => l.StartsWith("[brightness]")).Select(l => l.TrimEnd()).ToList();
        }

        /// <summary>
        /// LastContentIntent is the tap intent of the most recently shown notification.
        /// </summary>
        private static Intent LastNotificationTap() => NotificationManager.FromContext(Application.Context).LastContentIntent;
    }
}
