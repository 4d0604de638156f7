/*
 * Checks the loan simulator reached from the Loans tile. It lists the job positions, starts on the
 * first one with 20000, and recomputes commission, guarantee fund, interest, payment per period
 * and total whenever the slider or the position changes. The figures follow each position's terms.
 * The payment is rounded up to the cent so that the periods cover the financed balance.
 */
using System.Threading.Tasks;
using LanmeRix.Models.Lists;
using LanmeRix.ViewModels.Loans;
using LanmeRix.Views.Loans;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class LoanTests
    {
        [Fact]
        public async Task SimulatorOffersTheJobPositionsAndComputesTheLoanOfTheAmountMoved()
        {
            var simulator = await OpenSimulator();
            var positions = Ui.Find<Picker>(p => true);
            Assert.Equal(new[] { "Secretaría de Educación - Base", "Ayuntamiento de Mexicali - Confianza" }, positions.Items);
            // The first position is preselected and the amount starts at 20000.
            Assert.Equal((0, 20000d), (positions.SelectedIndex, simulator.RequestedMoney));

            // Convenio EDU: 1 % opening, 0.5 % guarantee fund, 12 % over 24 periods (r = 0.005), one grace period.
            // 12500 → commission 125, fund 62.50, balance 12687.50 × 1.005 = 12750.94;
            // payment 12750.94 × 0.005 / (1 − 1.005^−24) = 565.13; total 24 × 565.13 = 13563.12; interest 13563.12 − 12687.50 = 875.62.
            Ui.Find<Slider>(s => true).Value = 13000;
            // The slider value is not kept as given: 13000 becomes a requested 12500, and every
            // other figure follows from that.
            Assert.Equal((12500d, 125d, 62.5d, 875.62d, 565.13d, 13563.12d), Figures(simulator));
        }

        [Fact]
        public async Task PaymentIsRoundedUpToCoverTheCostAndAnotherPositionUsesItsTerms()
        {
            var simulator = await OpenSimulator();

            // 30450 × 1.005 = 30602.25 gives 1356.3104 a period: 24 × 1356.31 would leave 32551.45 short by a cent.
            Ui.Find<Slider>(s => true).Value = 31200;
            // Rounding up gives 1356.32; 24 × 1356.32 = 32551.68, and minus the 30450 balance
            // leaves 2101.68 interest.
            Assert.Equal((30000d, 300d, 150d, 2101.68d, 1356.32d, 32551.68d), Figures(simulator));

            // Convenio AYT: 1.5 % opening, 1 % fund, 24 % over 48 periods (r = 0.005), one grace period.
            Ui.Find<Picker>(p => true).SelectedIndex = 1;
            // Changing the position recomputes at once for the same 30000. Commission 450 and fund
            // 300 give a balance of 30750, and 48 payments of 725.78 make 34837.44, of which
            // 4087.44 is interest.
            Assert.Equal((30000d, 450d, 300d, 4087.44d, 725.78d, 34837.44d), Figures(simulator));
        }

        private static async Task<LoanSimulatorViewModel> OpenSimulator()
        {
            await Ui.LogIn();
            Ui.TapTile("Loans");
            await Ui.WaitFor(() => Ui.Screen is YourLoansMenuView);
            await Ui.TapRow<MenuRow>(row => row.Title == "Simula tu préstamo");
            await Ui.WaitFor(() => Ui.Screen is LoanSimulatorView);
            var simulator = Ui.ViewModel<LoanSimulatorViewModel>();
            // The figures are only read once the simulator reports a loan is available.
            await Ui.WaitFor(() => simulator.IsLoanAvailable);
            return simulator;
        }

        /// <summary>Amount, commission, guarantee fund, interest, payment per period and total, to the cent.</summary>
        private static (double, double, double, double, double, double) Figures(LoanSimulatorViewModel simulator) =>
            (simulator.RequestedMoney, System.Math.Round(simulator.OpeningCommission, 2), System.Math.Round(simulator.GuaranteeFund, 2),
             System.Math.Round(simulator.InterestToPay, 2), System.Math.Round(simulator.PaymentPerPeriod, 2), simulator.TotalToPay);
    }
}
