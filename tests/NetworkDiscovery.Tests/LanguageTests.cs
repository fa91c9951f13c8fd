/*
 * Checks language switching and the other-device dialog. Choosing Finnish in the main window
 * relabels its buttons, and a Device built afterwards on another thread gets Finnish labels too. A
 * culture without its own texts falls back to English. The dialog shows its address, closes on OK,
 * relabels on each broadcast until disposed and keeps its info box 100 pixels narrower than
 * itself.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MultiLang;
using Xunit;

namespace NetworkDiscovery.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so every test ends
    /// with the culture set back to English.
    /// </summary>
    public class LanguageTests : IDisposable
    {
        public void Dispose()
        {
            Localizer.ml_UseCulture(new CultureInfo("en"));
        }

        static Control Find(Control form, string name)
        {
            // Searches all child controls; Single throws if the name matches no control or
            // several.
            return form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void ChoosingFinnishRelabelsMainWindowAndDevicesFoundAfterwards()
        {
            Device found = null;
            ManualResetEvent chosen = new ManualResetEvent(false);
            // The Device is built on a separate thread only after the choice is made, so the test
            // shows the language holds across threads and not just on the form's thread.
            Thread receiver = new Thread(() => { chosen.WaitOne(); found = new Device(DeviceTests.Reply); });
            receiver.Start();
            using (MainForm form = new MainForm())
            {
                ComboBox languages = (ComboBox)Find(form, "comboBoxLanguage");
                Assert.Equal(Localizer.SupportedCultures, languages.Items.Cast<string>());
                Assert.Equal("Search", Find(form, "buttonSearch").Text);

                // Setting SelectedItem raises SelectedIndexChanged at once, which switches the
                // culture and broadcasts the change.
                languages.SelectedItem = "fi-FI";

                Assert.Equal("Hae", Find(form, "buttonSearch").Text);
                Assert.Equal("Käyttö toiselta laitteelta", Find(form, "buttonOtherDevice").Text);
            }
            chosen.Set();
            receiver.Join();
            Assert.Equal("Laitteen nimi", found.DeviceName.name);
        }

        [Fact]
        public void CultureWithoutResourcesFallsBackToEnglish()
        {
            Localizer.ml_UseCulture(new CultureInfo("de-DE"));

            // The label stays the English default for de-DE.
            Assert.Equal("Device name", new Device(DeviceTests.Reply).DeviceName.name);
        }

        [Fact]
        public void DialogShowsAddressAndOkClosesIt()
        {
            OtherDeviceDialog dialog = new OtherDeviceDialog("10.0.0.5/web");
            Assert.Equal("10.0.0.5/web", Find(dialog, "richTextBoxIP").Text);
            Assert.Equal("Access from other device", dialog.Text);
            dialog.Show();

            ((Button)Find(dialog, "buttonExit")).PerformClick();

            // A form opened with Show is disposed when it closes, so this shows that OK closed the
            // dialog.
            Assert.True(dialog.IsDisposed);
        }

        [Fact]
        public void DialogRelabelsOnLanguageChangeUntilDisposed()
        {
            // Built without an address, only to watch its labels.
            OtherDeviceDialog dialog = new OtherDeviceDialog();

            Localizer.ml_UseCulture(new CultureInfo("fi-FI"));
            MLRuntime.MLRuntime.BroadcastLanguageChanged();
            Assert.Equal("Käyttö toiselta laitteelta", dialog.Text);
            Assert.Equal("Kirjoita seuraava osoite laitteesi verkkoselaimeen:", Find(dialog, "richTextBoxInfo").Text);

            dialog.Dispose();
            Localizer.ml_UseCulture(new CultureInfo("en"));
            MLRuntime.MLRuntime.BroadcastLanguageChanged();
            // The title stays Finnish after the English broadcast, showing that the disposed
            // dialog no longer listens.
            Assert.Equal("Käyttö toiselta laitteelta", dialog.Text);
        }

        [Fact]
        public void DialogResizeKeepsInfoBoxHundredPixelsNarrower()
        {
            using (OtherDeviceDialog dialog = new OtherDeviceDialog("10.0.0.5/web"))
            {
                dialog.Size = new Size(640, 300);

                // A width of 640 gives an info box of 640 - 100 = 540, even though the dialog is
                // never shown.
                Assert.Equal(540, Find(dialog, "richTextBoxInfo").Width);
            }
        }
    }
}
