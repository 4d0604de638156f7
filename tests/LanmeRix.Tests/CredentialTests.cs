/*
 * Covers the electronic credential and the contact screen reached from it. Picking 100001 from the
 * family list leads straight to the credential. Picking 100002, whose last update is 200 days old,
 * leads to the contact screen with a Confirmar button. The credential test checks the shown data,
 * the QR image, brightness raised to full and restored on leaving, and the widget and session
 * values written after the pick. The contact tests check validation messages, and that confirm or
 * modify only go through once the input passes.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LanmeRix.ExtensionMethods;
using LanmeRix.Services.Session;
using LanmeRix.ViewModels.Credential;
using LanmeRix.ViewModels.MainMenu;
using LanmeRix.Views.Credential;
using LanmeRix.Views.Family;
using LanmeRix.Views.MainMenu;
using Xamarin.Forms;
using Xunit;

namespace LanmeRix.Tests
{
    public class CredentialTests
    {
        /// <summary>
        /// Reads a StreamImageSource fully into bytes so images can be compared by length or
        /// content. It blocks on the stream task through Result, and the cast throws if the source
        /// is another kind of ImageSource.
        /// </summary>
        private static byte[] Bytes(ImageSource source)
        {
            using var stream = new MemoryStream();
            ((StreamImageSource)source).Stream(CancellationToken.None).Result.CopyTo(stream);
            return stream.ToArray();
        }

        [Fact]
        public async Task CredentialShowsTheMemberWithTheQrCodeInFullBrightnessAndFeedsTheWidget()
        {
            await Ui.LogIn();
            Ui.TapTile("Credential");
            await Ui.Pick(100001);
            await Ui.WaitFor(() => Ui.Screen is ElectronicCredentialView);
            var credential = Ui.ViewModel<ElectronicCredentialViewModel>();
            // The barcode is set some time after the screen appears, so the test waits for it
            // rather than reading it at once.
            await Ui.WaitFor(() => credential.Barcode != null);

            Assert.Equal(("María López García", "100001", "101 - Clínica Hospital Mexicali"), (credential.Name, credential.AffiliateNumber, credential.MedicalUnitName));
            Assert.Equal(74, Bytes(credential.Picture).Length);
            // The QR image must match, byte for byte, what GetQrCodeAsByteArray produces for the
            // affiliate number, so a change in the encoding on either side fails here.
            Assert.Equal("100001".GetQrCodeAsByteArray(), Bytes(credential.Barcode));
            Assert.Contains("[brightness] 1", Ui.Printed);
            // Only the text after the family page line is searched, so the widget line must come
            // after the pick, not from an earlier step. If that page line is missing, IndexOf
            // gives -1 and Substring throws.
            var afterPick = Ui.Printed.Substring(Ui.Printed.IndexOf("[page] LanmeRix.Views.Family.FamilyView"));
            Assert.Contains("[widget] LanmeRix.Droid.Widgets.CredentialWidget: 'picture of 74 bytes', 'María López García', '100001'", afterPick);
            var session = AppContainer.Container.Locate<ISessionService>();
            Assert.Equal(("María López García", "100001"), (session.GetCredentialName(), session.GetCredentialNumber()));

            // Going back to the family page must put the brightness back to the system setting.
            await Ui.Screen.Navigation.PopAsync();
            Assert.IsType<FamilyView>(Ui.Screen);
            Assert.Contains("[brightness] system", Ui.Printed);
        }

        [Fact]
        public async Task ContactIsConfirmedAsItIsRejectsABadPhoneAndSavesAChange()
        {
            await Ui.LogIn();
            Ui.TapTile("Credential");
            await Ui.Pick(100002);
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            var contact = Ui.ViewModel<ContactViewModel>();
            await Ui.WaitFor(() => contact.LastUpdate != null);
            Assert.Equal(("María López", "6865550111", "Confirmar"), (contact.ContactName, contact.ContactPhone, contact.ButtonText));
            // The last update is shown as dd/MM/yyyy, and for 100002 it is expected to be 200 days
            // before today.
            Assert.Equal(DateTime.Today.AddDays(-200).ToString("dd/MM/yyyy"), contact.LastUpdate);

            var phone = Ui.Find<Entry>(e => e.AutomationId == "PhoneNumber");
            // This ten-character text with dashes holds only eight digits, so Confirmar is refused
            // with the invalid phone message.
            phone.Text = "686-555-01";
            Ui.Tap("Confirmar");
            Assert.Equal("Debes de ingresar un número de teléfono válido", contact.ErrorText);

            // With the valid, unchanged phone, Confirmar posts ConfirmarContacto, shows the
            // confirmation toast and moves on to the credential.
            phone.Text = "6865550111";
            Ui.Tap("Confirmar");
            await Ui.WaitFor(() => Ui.Screen is ElectronicCredentialView);
            Assert.Contains("[api] POST ConfirmarContacto 200", Ui.Printed);
            Assert.Contains("[toast] Se confirmó la información de tu contacto.", Ui.Printed);

            Ui.TapToolbar("Contacto");
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            contact = Ui.ViewModel<ContactViewModel>();
            // Reopening the contact must show today as the last update, so confirming changed the
            // stored date.
            await Ui.WaitFor(() => contact.LastUpdate == DateTime.Today.ToString("dd/MM/yyyy"));
            Ui.Find<Entry>(e => e.AutomationId == "Name").Text = "Pedro Pérez";
            // The name now differs from the stored one, so Modificar is accepted.
            Ui.Tap("Modificar");
            await Ui.WaitFor(() => Ui.Printed.Contains("[toast] Se actualizó la información de tu contacto."));

            await Ui.Screen.Navigation.PopAsync();
            Ui.TapToolbar("Contacto");
            // Reopening from the toolbar must read back the new name, which shows the change was
            // stored and not just kept in the old view model.
            await Ui.WaitFor(() => Ui.Screen is ContactView && Ui.ViewModel<ContactViewModel>().ContactName == "Pedro Pérez");
        }

        [Fact]
        public async Task ContactStopsEachMistakeAndAnUnchangedOneNeedsNoSaving()
        {
            await Ui.LogIn();
            Ui.TapTile("Credential");
            await Ui.Pick(100001);
            await Ui.WaitFor(() => Ui.Screen is ElectronicCredentialView);
            Ui.TapToolbar("Contacto");
            await Ui.WaitFor(() => Ui.Screen is ContactView);
            var contact = Ui.ViewModel<ContactViewModel>();
            await Ui.WaitFor(() => contact.LastUpdate != null);
            Assert.Equal(DateTime.Today.AddDays(-30).ToString("dd/MM/yyyy"), contact.LastUpdate);

            // With no field changed, Modificar is refused before the fields themselves are
            // validated.
            Ui.Tap("Modificar");
            Assert.Equal("No se modificó ningún campo", contact.ErrorText);
            // Each step below adds one more fault and keeps the earlier ones, and the newest
            // fault's message wins. That shows the name is checked before the phone, and the phone
            // before the email.
            Ui.Find<Entry>(e => e.AutomationId == "Email").Text = "andres.perez";
            Ui.Tap("Modificar");
            Assert.Equal("Ingresa un correo electrónico válido", contact.ErrorText);
            Ui.Find<Entry>(e => e.AutomationId == "PhoneNumber").Text = "";
            Ui.Tap("Modificar");
            Assert.Equal("Debes ingresar un número de teléfono", contact.ErrorText);
            Ui.Find<Entry>(e => e.AutomationId == "Name").Text = "";
            Ui.Tap("Modificar");
            Assert.Equal("Debes ingresar un nombre", contact.ErrorText);
            // None of these attempts reached the update call.
            Assert.DoesNotContain("ActualizarContacto", Ui.Printed);
        }
    }
}
