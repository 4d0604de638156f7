/*
 * Checks the sick-leave list and the certificate made for a tapped leave. The first test expects
 * leaves 9001 and 9002, then a PDF named Mi Incapacidad.pdf under the directory given by
 * LANMERIX_DATA, containing a folio. The second test changes a listed row's unit before the tap,
 * so the certificate is refused and only an alert shows.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LanmeRix.Models.NetworkResponses;
using LanmeRix.Views.AffiliateServices.Disabilities;
using Xunit;

namespace LanmeRix.Tests
{
    /// <summary>
    /// Sick leaves of the session holder and their certificates, from the home tile.
    /// </summary>
    public class DisabilityTests
    {
        [Fact]
        public async Task DisabilitiesTileListsTheLastSixMonthsAndOpensTheTappedLeavesCertificate()
        {
            await Ui.LogIn();
            Ui.TapTile("Disabilities");
            await Ui.WaitFor(() => Ui.Screen is DisabilitiesView);
            Assert.Equal(new[] { 9001, 9002 }, (await Ui.Rows<Disability>()).Select(d => d.CveIncap));

            await Ui.TapRow<Disability>(d => d.CveIncap == 9001);
            // The file name is fixed, so every run writes to the same path. Path.Combine throws if
            // LANMERIX_DATA is unset.
            var path = Path.Combine(Environment.GetEnvironmentVariable("LANMERIX_DATA"), "Mi Incapacidad.pdf");
            await Ui.WaitFor(() => Ui.Printed.Contains("[pdf] application/pdf " + path));
            // Latin1 maps each byte to one char, so the binary PDF can be searched as text for its
            // header and folio.
            var pdf = Encoding.Latin1.GetString(File.ReadAllBytes(path));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("Folio: MX101-009001", pdf);
        }

        [Fact]
        public async Task ALeaveTheServerWillNotCertifyShowsTheAlertAndNoPdf()
        {
            await Ui.LogIn();
            Ui.TapTile("Disabilities");
            await Ui.WaitFor(() => Ui.Screen is DisabilitiesView);
            // Another unit's key: the server refuses the certificate of a leave that is not of this unit.
            (await Ui.Rows<Disability>())[0].Unidad_Ori = 201;

            await Ui.TapRow<Disability>(d => d.CveIncap == 9001);
            await Ui.WaitFor(() => Ui.Printed.Contains("[alert] Generar Certificado: No fue posible generar el documento de incapacidad seleccionado"));
            Assert.DoesNotContain("[pdf]", Ui.Printed);
        }
    }
}
