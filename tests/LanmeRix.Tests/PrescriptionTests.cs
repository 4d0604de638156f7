/*
 * Walks the prescription and medicine tiles. After login, each test taps a home tile, picks a
 * family member by affiliation number through Ui.Pick, and reads the list the chosen view loads.
 * The prescription path continues into MedicinesView, where the tapped row's key, doctor and
 * service are carried into MedicinesViewModel. Errors and empty results are read from the view
 * model's IsEmpty or IsListEmpty flags and its EmptyListError text. The member without data is
 * first led back from a contact page before the empty list can be read.
 */
using System.Linq;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.ViewModels;
using LanmeRix.ViewModels.YourPrescription;
using LanmeRix.Views.AffiliateServices.Medicines;
using LanmeRix.Views.MainMenu;
using LanmeRix.Views.YourPrescription;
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
            await Ui.LogIn();
            Ui.TapTile("Prescription");
            await Ui.Pick(100001);

            await Ui.WaitFor(() => Ui.Screen is PrescriptionsView);
            var prescriptions = await Ui.Rows<Prescription>();
            // Member 100001 gets exactly two prescriptions, in this order.
            Assert.Equal(new[] { 7001, 7002 }, prescriptions.Select(p => p.CveReceta));
            // The fixture dates are relative to today so they stay valid on any run; FechaText is
            // expected as day-month-year joined by dashes, here 15 days before today.
            Assert.Equal((System.DateTime.Today.AddDays(-15).ToString("dd-MM-yyyy"), "Ana Ruiz Paz", "Medicina Familiar"),
                         (prescriptions[0].FechaText, prescriptions[0].Medico, prescriptions[0].Servicio));

            // Tapping the row passes its CveReceta, Medico and Servicio on to the medicines page,
            // which the next assertion reads back.
            await Ui.TapRow<Prescription>(p => p.CveReceta == 7001);
            // Waits for Items as well as the view, because the view model appears before the
            // medicines request has finished.
            await Ui.WaitFor(() => Ui.Screen is MedicinesView && Ui.ViewModel<MedicinesViewModel>().Items != null);
            var medicines = Ui.ViewModel<MedicinesViewModel>();
            Assert.Equal((7001, "Ana Ruiz Paz", "Medicina Familiar"), (medicines.CveReceta, medicines.Medico, medicines.Servicio));
            Assert.Equal(new[] { ("Paracetamol 500 mg tabletas", "1 tableta cada 8 horas", "Tomar durante 5 días"), ("Omeprazol 20 mg cápsulas", "1 cápsula cada 24 horas", "En ayunas durante 14 días") },
                         medicines.Items.Select(m => (m.Nombre, m.Dosis, m.Indicaciones)));
        }

        [Fact]
        public async Task MedicinesThatCannotBeLoadedShowTheErrorText()
        {
            await Ui.LogIn();
            Ui.TapTile("Prescription");
            await Ui.Pick(100001);
            await Ui.WaitFor(() => Ui.Screen is PrescriptionsView);
            // Another unit's key: the server finds no such prescription and answers with an error.
            (await Ui.Rows<Prescription>())[0].UnidadOri = 201;

            await Ui.TapRow<Prescription>(p => p.CveReceta == 7001);
            // Waits for IsLoading to turn false rather than for Items, because a failed load
            // leaves the list empty.
            await Ui.WaitFor(() => Ui.Screen is MedicinesView && !Ui.ViewModel<MedicinesViewModel>().IsLoading);
            var medicines = Ui.ViewModel<MedicinesViewModel>();
            Assert.True(medicines.IsEmpty);
            // The message is compared verbatim with the app's text, so any change to that string
            // breaks this assertion.
            Assert.Equal("No se pudierion cargar los medicamentos", medicines.EmptyListError);
        }

        [Fact]
        public async Task MedicinesTileListsTheSpecialtyMedicinesStillToCollect()
        {
            await Ui.LogIn();
            Ui.TapTile("Medicines");
            await Ui.Pick(100001);

            await Ui.WaitFor(() => Ui.Screen is SpecialtyMedicinesView);
            // Assert.Single fails on zero rows or on several, so exactly one pending medicine must
            // be listed.
            var medicine = Assert.Single(await Ui.Rows<SpecialtyMedicine>());
            Assert.Equal(("101-7002", "Levotiroxina 100 mcg tabletas", 2), (medicine.NoReceta, medicine.NombreComer, medicine.CantPend));
        }

        [Fact]
        public async Task AMemberWithoutPrescriptionsOrMedicinesIsToldSo()
        {
            // A second account whose family member 200002 has neither prescriptions nor medicines.
            await Ui.LogIn("200001", "Jose2024");
            Ui.TapTile("Prescription");
            Assert.Equal("Actualmente no cuentas con recetas médicas", await EmptyListOfLucia<Prescription>());

            // Two pops return to the home page so the second tile can be tapped.
            await Ui.Screen.Navigation.PopAsync();
            await Ui.Screen.Navigation.PopAsync();
            Ui.TapTile("Medicines");
            Assert.Equal("Actualmente no cuentas con medicamentos.", await EmptyListOfLucia<SpecialtyMedicine>());
        }

        /// <summary>Picks 200002, goes back from her pending contact page and returns the list's message.</summary>
        private static async Task<string> EmptyListOfLucia<T>()
        {
            // Picking this member opens a ContactView first, and popping it lands on the list view
            // for T.
            await Ui.Pick(200002);
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            await Ui.Screen.Navigation.PopAsync();
            // Uses a cast with a null check because, while the poll runs, the screen may still be
            // a page whose binding context is not a ListViewModel<T>.
            await Ui.WaitFor(() => (Ui.Screen.BindingContext as ListViewModel<T>)?.IsListEmpty == true);
            return ((ListViewModel<T>)Ui.Screen.BindingContext).EmptyListError;
        }
    }
}
