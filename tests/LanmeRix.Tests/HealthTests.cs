/*
 * Drives the health screens behind the VitalSigns tile and checks both what they show and what
 * they store. BMI and pressure readings go to the session and to one table row per day, and their
 * histories list only the last 31 days, newest first. The nearest-unit button uses the position
 * from LANMERIX_LATITUDE and LANMERIX_LONGITUDE; the condition switches change topic subscriptions
 * and the food publications; the step counter reads LANMERIX_STEPS. xUnit calls Dispose after each
 * test, so a value set by one test never reaches the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Database.Helpers;
using LanmeRix.Database.Tables;
using LanmeRix.Models.Lists;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Services.Session;
using LanmeRix.ViewModels.YourHealthMenu;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.PublicationsMenu;
using LanmeRix.Views.YourHealthMenu;
using LanmeRix.Views.YourHealthMenu.Pressure;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    /// <summary>
    /// Your health, from the VitalSigns tile: BMI, blood pressure, nearest unit, medical conditions and steps.
    /// </summary>
    public class HealthTests : IDisposable
    {
        /// <summary>Logs in, enters a high pressure and taps the button it brings.</summary>
        private static async Task TapNearestUnitWithHighPressure()
        {
            await Ui.LogIn();
            await OpenHealthRow("Presión arterial");
            await Ui.WaitFor(() => Ui.Screen is PressureCalculationView);
            TypeAndLeave("Systolic", "150");
            TypeAndLeave("Diastolic", "95");
            // The GotoClinic button only shows for a high reading, so the tap must wait for it;
            // 150/95 is a reading that brings it.
            await Ui.WaitFor(() => Ui.Find<Button>(b => b.AutomationId == "GotoClinic").IsVisible);
            Ui.Tap("Mostrar unidad cercana");
        }

        /// <summary>
        /// A getter, so each read resolves the service from the container again.
        /// </summary>
        private static ISessionService Session => AppContainer.Container.Locate<ISessionService>();

        /// <summary>The phone goes back to having no position and no step sensor.</summary>
        public void Dispose()
        {
            // Setting a variable to null removes it from the process environment.
            Environment.SetEnvironmentVariable("LANMERIX_LATITUDE", null);
            Environment.SetEnvironmentVariable("LANMERIX_LONGITUDE", null);
            Environment.SetEnvironmentVariable("LANMERIX_STEPS", null);
        }

        [Fact]
        public async Task BodyMassCalculatorShowsTheIndexKeepsItInTheSessionAndAddsThenUpdatesTodaysRow()
        {
            await Ui.LogIn();
            await OpenHealthRow("Mis medidas corporales");
            await Ui.WaitFor(() => Ui.Screen is BodyMassCalculationView);
            TypeAndLeave("Weight", "70");
            TypeAndLeave("Height", "1.75");

            // The saved row is the sign that the calculation has finished.
            await Ui.WaitFor(() => new TableHelper<BodyMassIndex>().CountItems() == 1);
            // 70 / 1.75² = 70 / 3.0625 = 22.857…, shown to two decimals as 22.86, while the
            // session keeps the unrounded value.
            Assert.Equal("Mi IMC es 22.86", Ui.Find<Label>(l => l.AutomationId == "BodyMass").Text);
            Assert.Equal(70 / (1.75 * 1.75), Session.GetBMI());
            var today = Assert.Single(new TableHelper<BodyMassIndex>().GetItems());
            // The row stores its date as day of year and year, both shorts, hence the casts.
            Assert.Equal((70d, 1.75, DateTime.Today.DayOfYear, DateTime.Today.Year), (today.Weight, today.Height, (int)today.DayOfYear, (int)today.Year));

            TypeAndLeave("Weight", "80");
            // A second weight on the same day updates that day's row rather than adding one, so
            // the count stays at one.
            await Ui.WaitFor(() => today.Weight == 80);
            Assert.Equal(1, new TableHelper<BodyMassIndex>().CountItems());
        }

        [Fact]
        public async Task AHeightOfZeroGivesZeroAndSavesNothing()
        {
            await Ui.LogIn();
            await OpenHealthRow("Mis medidas corporales");
            await Ui.WaitFor(() => Ui.Screen is BodyMassCalculationView);
            TypeAndLeave("Weight", "70");
            TypeAndLeave("Height", "0");

            // The weight reaching the view model shows both entries were handled. With height 0,
            // the session's weight is also 0, not the 70 typed.
            await Ui.WaitFor(() => Ui.ViewModel<BodyMassCalculationViewModel>().Weight == 70);
            Assert.Equal("Mi IMC es 0.00", Ui.Find<Label>(l => l.AutomationId == "BodyMass").Text);
            Assert.Equal((0d, 0d), (Session.GetBMI(), Session.GetWeight()));
            Assert.Equal(0, new TableHelper<BodyMassIndex>().CountItems());
        }

        [Fact]
        public async Task BodyMassHistoryListsTheRowsOfTheLast31DaysNewestFirst()
        {
            await Ui.LogIn();
            var table = new TableHelper<BodyMassIndex>();
            // Rows 31, 30 and 0 days back sit either side of the cutoff: the 31-day row must be
            // left out and the 30-day row kept.
            foreach (var (daysAgo, weight) in new[] { (31, 90d), (30, 75d), (0, 70d) })
            {
                var day = DateTime.Today.AddDays(-daysAgo);
                table.SaveItem(new BodyMassIndex { Weight = weight, Height = 1.75, DayOfYear = (short)day.DayOfYear, Year = (short)day.Year });
            }

            await OpenHealthRow("Mis medidas corporales");
            await Ui.WaitFor(() => Ui.Screen is BodyMassCalculationView);
            ShowTab<BodyMassHistoryView>();

            var rows = await Ui.Rows<BodyMassIndex>();
            // Today's 70 comes before the 30-day 75, and the 90 falls outside the window.
            Assert.Equal(new[] { 70d, 75d }, rows.Select(r => r.Weight));
            // The cell puts the row's date, weight, height and the index to two decimals each on
            // its own line.
            Assert.Equal(rows[0].DateString + "\nPeso: 70 kg\nAltura: 1.75 m\nÍndice: 22.86", CellText(0));
        }

        [Fact]
        public async Task PressureCalculatorGivesTheDiagnosisAndKeepsTodaysReading()
        {
            await Ui.LogIn();
            await OpenHealthRow("Presión arterial");
            await Ui.WaitFor(() => Ui.Screen is PressureCalculationView);
            TypeAndLeave("Systolic", "150");
            TypeAndLeave("Diastolic", "95");

            await Ui.WaitFor(() => new TableHelper<Pressure>().CountItems() == 1);
            // 150/95 is high on both values, so it gives the general elevated diagnosis and shows
            // the clinic button.
            Assert.Equal("Su presión es elevada", Ui.Find<Label>(l => l.AutomationId == "PressureState").Text);
            Assert.True(Ui.Find<Button>(b => b.AutomationId == "GotoClinic").IsVisible);
            Assert.Equal((150d, 95d), (Session.GetSystolicPressure(), Session.GetDiastolicPressure()));
            var today = Assert.Single(new TableHelper<Pressure>().GetItems());
            Assert.Equal((150d, 95d, "Su presión es elevada", DateTime.Today.DayOfYear), (today.Systolic, today.Diastolic, today.Diagnostic, (int)today.DayOfYear));
        }

        [Fact]
        public async Task PressureDiagnosesFollowTheThresholdsAndTodaysRowKeepsTheLast()
        {
            await Ui.LogIn();
            await OpenHealthRow("Presión arterial");
            await Ui.WaitFor(() => Ui.Screen is PressureCalculationView);
            var pressure = Ui.ViewModel<PressureCalculationViewModel>();
            var seen = new List<(string, bool)>();
            // Each pair is typed over the previous one. A diastolic of 0 gives no diagnosis.
            // 150/80 and 120/95 each exceed one limit. 140/90 is still controlled, so both limits
            // lie above those values.
            foreach (var (systolic, diastolic) in new[] { ("150", "0"), ("150", "80"), ("120", "95"), ("140", "90"), ("120", "80") })
            {
                TypeAndLeave("Systolic", systolic);
                TypeAndLeave("Diastolic", diastolic);
                // The diagnosis and button visibility are recorded after each pair.
                Ui.OnMainThread(() => seen.Add((pressure.Diagnostic, pressure.IsGoToClinicVisible)));
            }

            await Ui.WaitFor(() => seen.Count == 5);
            Assert.Equal(new[]
            {
                ("", false), ("Su presión sistólica es elevada", true), ("Su presión diastólica es elevada", true),
                ("Su presión está controlada", false), ("Su presión está controlada", false),
            }, seen);
            // Five readings on one day leave a single row holding the last one, 120/80.
            var today = Assert.Single(new TableHelper<Pressure>().GetItems());
            Assert.Equal((120d, 80d), (today.Systolic, today.Diastolic));
        }

        [Fact]
        public async Task NearestUnitTakesThePhonesPositionAndOpensTheClosestClinicInTheMap()
        {
            // Beside Clínica Tijuana; María's own unit, listed first, is Mexicali.
            Environment.SetEnvironmentVariable("LANMERIX_LATITUDE", "32.52");
            // Both coordinates come from the environment, and Dispose clears them afterwards.
            Environment.SetEnvironmentVariable("LANMERIX_LONGITUDE", "-117.03");
            await TapNearestUnitWithHighPressure();
            await Ui.WaitFor(() => Ui.Printed.Contains("[map]"));
            // The clinic is chosen from the Unidades response by distance to the phone. The map
            // opens at its coordinates, not at the member's own unit.
            Assert.Contains("[api] POST Unidades 200", Ui.Printed);
            Assert.Contains("[map] 32.5149,-117.0382 Clínica Tijuana", Ui.Printed);
        }

        [Fact]
        public async Task NearestUnitWithoutAPositionSaysSoAndOpensNoMap()
        {
            // No position variables are set here, so only the toast appears and the unit list is
            // never requested.
            await TapNearestUnitWithHighPressure();
            await Ui.WaitFor(() => Ui.Printed.Contains("[toast] No está disponible tu ubicación"));
            Assert.DoesNotContain("[map]", Ui.Printed);
            Assert.DoesNotContain("Unidades", Ui.Printed);
        }

        [Fact]
        public async Task PressureHistoryListsTheRowsOfTheLast31DaysNewestFirst()
        {
            await Ui.LogIn();
            var table = new TableHelper<Pressure>();
            foreach (var (daysAgo, systolic, diagnostic) in new[] { (31, 160d, "Su presión es elevada"), (30, 150d, "Su presión sistólica es elevada"), (0, 120d, "Su presión está controlada") })
            {
                var day = DateTime.Today.AddDays(-daysAgo);
                table.SaveItem(new Pressure { Systolic = systolic, Diastolic = 80, Diagnostic = diagnostic, DayOfYear = (short)day.DayOfYear, Year = (short)day.Year });
            }

            await OpenHealthRow("Presión arterial");
            await Ui.WaitFor(() => Ui.Screen is PressureCalculationView);
            ShowTab<PressureHistoryView>();

            // The 31-day reading drops out, and the rest come newest first.
            Assert.Equal(new[] { 120d, 150d }, (await Ui.Rows<Pressure>()).Select(r => r.Systolic));
            // Row 1 is the 30-day reading. Its cell ends with whole-number pressures and the
            // stored diagnosis text.
            Assert.EndsWith("\nSistólica: 150\nDiastólica: 80\nDiagnóstico: Su presión sistólica es elevada", CellText(1));
        }

        [Fact]
        public async Task MedicalConditionsSetTheFlagsSubscribeTheTopicsAndChangeThePublications()
        {
            await Ui.LogIn();
            // BMI 22 is set directly in the session; with no conditions, the food section lists
            // only the general title.
            Session.SetBMI(22);
            Assert.Equal(new[] { "El plato del bien comer" }, await FoodPublications());

            await OpenHealthRow("Mis condiciones médicas");
            await Ui.WaitFor(() => Ui.Screen is MyMedicalConditionsView);
            // Turning Diabetic on and then off must subscribe and then unsubscribe, leaving only
            // hypertension set.
            Ui.OnMainThread(() => Ui.Find<Switch>(s => s.AutomationId == "HipertenseSwitch").IsToggled = true);
            Ui.OnMainThread(() => Ui.Find<Switch>(s => s.AutomationId == "DiabeticSwitch").IsToggled = true);
            Ui.OnMainThread(() => Ui.Find<Switch>(s => s.AutomationId == "DiabeticSwitch").IsToggled = false);
            // The two Diabetes lines must be adjacent and in this order.
            await Ui.WaitFor(() => Ui.Printed.Contains("[firebase] subscribe Diabetes\n[firebase] unsubscribe Diabetes"));
            Assert.Contains("[firebase] subscribe Hipertension", Ui.Printed);
            Assert.Equal((true, false), (Session.IsHipertense(), Session.IsDiabetic()));

            // With hypertension on, the hypertension publication is listed after the general one.
            Assert.Equal(new[] { "El plato del bien comer", "Alimentación para personas con hipertensión" }, await FoodPublications());
        }

        [Fact]
        public async Task StepCounterShowsTodaysStepsFromTheStepServiceWithPercentCaloriesAndKm()
        {
            // 3000 steps shown as 30.00% implies a 10000-step goal. 150 calories is 0.05 per step.
            Environment.SetEnvironmentVariable("LANMERIX_STEPS", "3000");
            await Ui.LogIn();
            await OpenHealthRow("Contador de pasos");
            await Ui.WaitFor(() => Ui.Screen is StepCounterView && Ui.ViewModel<StepCounterViewModel>().Steps == 3000);

            // When a step count is present, the step service is started in the foreground.
            Assert.Contains("[service] start LanmeRix.Droid.StepCounter.StepCounterService (foreground)", Ui.Printed);
            // ShownLabels keeps only visible labels inside visible parents, so the hidden
            // no-sensor message is absent here.
            Assert.Equal(new[] { "Hoy has caminado", "3000", "pasos", "30.00% completo", "150 Calorías", "2.41 km" }, ShownLabels());
            await Ui.Screen.Navigation.PopAsync();
        }

        [Fact]
        public async Task WithoutAStepSensorTheStepCounterShowsItsMessage()
        {
            await Ui.LogIn();
            await OpenHealthRow("Contador de pasos");
            await Ui.WaitFor(() => Ui.Screen is StepCounterView);

            // Without LANMERIX_STEPS, the service is never started and the only visible label is
            // the no-sensor message.
            Assert.DoesNotContain("StepCounterService", Ui.Printed);
            Assert.StartsWith("¡Lo lamento! Parece que tú dispositivo no está equipado con el sensor", Assert.Single(ShownLabels()));
        }

        [Fact]
        public async Task StepHistoryListsTheStepEntryRows()
        {
            await Ui.LogIn();
            var table = new TableHelper<StepEntry>();
            // 8000 steps two days back and 3000 yesterday; the history lists yesterday first.
            foreach (var (daysAgo, steps) in new[] { (2, 8000L), (1, 3000L) })
            {
                var day = DateTime.Today.AddDays(-daysAgo);
                table.SaveItem(new StepEntry { Steps = steps, DayOfYear = (short)day.DayOfYear, Year = (short)day.Year });
            }

            await OpenHealthRow("Contador de pasos");
            await Ui.WaitFor(() => Ui.Screen is StepCounterView);
            Ui.TapToolbar("Historial");
            await Ui.WaitFor(() => Ui.Screen is StepCounterHistoryView);

            Assert.Equal(new[] { 3000L, 8000L }, (await Ui.Rows<StepEntry>()).Select(r => r.Steps));
            // The history shows the same 150 calories and 2.41 km for 3000 steps as the live
            // counter.
            Assert.EndsWith("\nPasos: 3000\nCalorías: 150.00\nDistancia: 2.41km", CellText(0));
        }

        /// <summary>Taps the VitalSigns tile and the health menu's row with this title.</summary>
        private static async Task OpenHealthRow(string title)
        {
            Ui.TapTile("VitalSigns");
            await Ui.WaitFor(() => Ui.Screen is YourHealthView);
            // The row is matched by its exact title, so renaming a menu entry breaks the tests
            // that use it.
            await Ui.TapRow<MenuRow>(r => r.Title == title);
        }

        /// <summary>Types into the entry with this AutomationId and leaves it: it takes the focus, gets the text and loses the focus.</summary>
        private static void TypeAndLeave(string automationId, string text) => Ui.OnMainThread(() =>
        {
            // Focus, text, then unfocus, in that order, as a user leaving the field would; every
            // reading in these tests goes through this sequence.
            var entry = Ui.Find<Entry>(e => e.AutomationId == automationId);
            entry.Focus();
            entry.Text = text;
            entry.Unfocus();
        });

        /// <summary>Taps the tab of the tabbed page on screen that shows a page of this type.</summary>
        private static void ShowTab<T>() where T : Page
        {
            // The page on screen must be a child of a TabbedPage; otherwise this cast throws.
            var tabs = (TabbedPage)Ui.Screen.Parent;
            // Single throws unless exactly one tab holds a page of type T.
            Ui.OnMainThread(() => tabs.CurrentPage = tabs.Children.OfType<T>().Single());
        }

        /// <summary>The text of a row of the list on screen, as its cell shows it.</summary>
        private static string CellText(int row)
        {
            // The first ListView found is used, so the page must show a single list whose cells
            // are ViewCells with one label each.
            var cell = (ViewCell)((ITemplatedItemsView<Cell>)Ui.Find<ListView>(l => true)).TemplatedItems[row];
            // FormattedString.ToString joins the text of its spans, which is how the
            // newline-separated lines are compared.
            return ((Label)cell.View).FormattedText.ToString();
        }

        /// <summary>The texts of the labels shown on the page on screen.</summary>
        private static IEnumerable<string> ShownLabels() =>
            Ui.All<Label>().Where(l => l.IsVisible && ((VisualElement)l.Parent).IsVisible).Select(l => l.Text);

        /// <summary>Goes back home, then to News, Hábitos saludables, Alimentación, and returns the titles listed there.</summary>
        private static async Task<IEnumerable<string>> FoodPublications()
        {
            // Popping to the root first lets the News tile be tapped from wherever the test is.
            await Ui.Screen.Navigation.PopToRootAsync();
            Ui.TapTile("News");
            await Ui.WaitFor(() => Ui.Screen is SectionsView);
            await Ui.TapRow<Catalog>(c => c.VALOR == "Hábitos saludables");
            await Ui.WaitFor(() => Ui.Screen is CatalogsView);
            await Ui.TapRow<Catalog>(c => c.VALOR == "Alimentación");
            await Ui.WaitFor(() => Ui.Screen is PublicationsView);
            // ToList reads the titles before the pages are popped.
            var titles = (await Ui.Rows<PublicationNR>()).Select(p => p.TITULO).ToList();
            await Ui.Screen.Navigation.PopToRootAsync();
            return titles;
        }
    }
}
