using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.Authentication;
using LanmeRix.ViewModels.YourPrescription;
using LanmeRix.Views.AffiliateServices.Medicines;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.PlatformSpecific;
using LanmeRix.Views.YourPrescription;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    /// <summary>
    /// Prescriptions and medicines to collect, from the home tiles through the family pick.
    /// </summary>
    public class PrescriptionTests
    {
        [Fact]
        public async Task PrescriptionTileShowsTheMembersPrescriptionsAndATappedOnesMedicines()
        {
            await LogInAndTapTile("100001", "Maria2024", "Prescription");
            await TapRow<Affiliate>(a => a.NumAfiliacion == 100001);

            await Ui.WaitFor(() => Ui.Screen is PrescriptionsView && Rows<Prescription>() != null);
            var prescriptions = Rows<Prescription>();
            Assert.Equal(new[] { 7001, 7002 }, prescriptions.Select(p => p.CveReceta));
            Assert.Equal((System.DateTime.Today.AddDays(-15).ToString("dd-MM-yyyy"), "Ana Ruiz Paz", "Medicina Familiar"),
                         (prescriptions[0].FechaText, prescriptions[0].Medico, prescriptions[0].Servicio));

            await TapRow<Prescription>(p => p.CveReceta == 7001);
            await Ui.WaitFor(() => Ui.Screen is MedicinesView && Ui.ViewModel<MedicinesViewModel>().Items != null);
            var medicines = Ui.ViewModel<MedicinesViewModel>();
            Assert.Equal((7001, "Ana Ruiz Paz", "Medicina Familiar"), (medicines.CveReceta, medicines.Medico, medicines.Servicio));
            Assert.Equal(new[] { ("Paracetamol 500 mg tabletas", "1 tableta cada 8 horas", "Tomar durante 5 días"), ("Omeprazol 20 mg cápsulas", "1 cápsula cada 24 horas", "En ayunas durante 14 días") },
                         medicines.Items.Select(m => (m.Nombre, m.Dosis, m.Indicaciones)));
        }

        [Fact]
        public async Task MedicinesTileListsTheSpecialtyMedicinesStillToCollect()
        {
            await LogInAndTapTile("100001", "Maria2024", "Medicines");
            await TapRow<Affiliate>(a => a.NumAfiliacion == 100001);

            await Ui.WaitFor(() => Ui.Screen is SpecialtyMedicinesView && Rows<SpecialtyMedicine>() != null);
            var medicine = Assert.Single(Rows<SpecialtyMedicine>());
            Assert.Equal(("101-7002", "Levotiroxina 100 mcg tabletas", 2), (medicine.NoReceta, medicine.NombreComer, medicine.CantPend));
        }

        [Fact]
        public async Task AMemberWithoutPrescriptionsOrMedicinesIsToldSo()
        {
            await LogInAndTapTile("200001", "Jose2024", "Prescription");
            Assert.Equal("Actualmente no cuentas con recetas médicas", await EmptyListOfLucia<Prescription>());

            await Ui.Screen.Navigation.PopAsync();
            await Ui.Screen.Navigation.PopAsync();
            TapTile("Medicines");
            Assert.Equal("Actualmente no cuentas con medicamentos.", await EmptyListOfLucia<SpecialtyMedicine>());
        }

        /// <summary>Picks 200002, goes back from her pending contact page and returns the list's message.</summary>
        private static async Task<string> EmptyListOfLucia<T>()
        {
            await TapRow<Affiliate>(a => a.NumAfiliacion == 200002);
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            await Ui.Screen.Navigation.PopAsync();
            await Ui.WaitFor(() => (Ui.Screen.BindingContext as ListViewModel<T>)?.IsListEmpty == true);
            return ((ListViewModel<T>)Ui.Screen.BindingContext).EmptyListError;
        }

        /// <summary>Logs in on the login page and taps a home tile.</summary>
        internal static async Task LogInAndTapTile(string number, string password, string tile)
        {
            TestData.Launch();
            var login = Ui.ViewModel<LoginViewModel>();
            login.AffiliateNumber = number;
            login.Password = password;
            Ui.Tap("Iniciar sesión");
            await Ui.WaitFor(() => Ui.Screen is MainMenuDetail);
            TapTile(tile);
        }

        private static void TapTile(string tile)
        {
            var image = Ui.Find<MainMenuImage>(i => i.AutomationId == tile);
            image.GestureRecognizers.OfType<TapGestureRecognizer>().Single().SendTapped(image);
        }

        /// <summary>Gets the rows of the list page on screen, or null while they load.</summary>
        internal static IList<T> Rows<T>() => (Ui.Screen.BindingContext as ListViewModel<T>)?.Items;

        /// <summary>Waits for the list page's rows and taps the first that matches, as the ListView does.</summary>
        internal static async Task TapRow<T>(System.Func<T, bool> match)
        {
            await Ui.WaitFor(() => Rows<T>() != null);
            var rows = Rows<T>();
            Ui.Find<ListView>(l => l.AutomationId == "List").NotifyRowTapped(rows.IndexOf(rows.First(match)), null);
        }
    }
}
