/*
 * Main window that lists devices found by a UDP discover request and shows the parameters of the
 * chosen one. The UDP object created on load hands each Device it receives to ShowDevice, which
 * adds it to the list. Selecting a device fills the parameter view, and the other-device button
 * opens a dialog with its access address. Labels come from Localizer and are refreshed on the
 * shared language-changed event, which the form leaves when disposed.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using MultiLang;

namespace NetworkDiscovery
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Stays null until MainForm_Load, so a form that is built but never loaded has no
        /// listener.
        /// </summary>
        private UDP udp;

        public MainForm()
        {
            InitializeComponent();
            comboBoxLanguage.Items.AddRange(Localizer.SupportedCultures);
            // The event is static and keeps this form reachable, so the Disposed handler below
            // removes the subscription again.
            MLRuntime.MLRuntime.LanguageChanged += new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
            this.Disposed += new EventHandler(MainForm_Disposed);
            // Sets the labels once for the current culture, since the event only fires on a later
            // change.
            ml_UpdateControls();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            udp = new UDP(1324, ShowDevice, this);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            udp.Dispose();
        }

        public void ShowDevice(Device dev)
        {
            listBoxDevices.Items.Add(dev);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Clearing first leaves only the devices that answer this search in the list.
            listBoxDevices.Items.Clear();
            udp.send("discover", "");
        }

        private void listBoxDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            listViewParams.Items.Clear();
            // SelectedItem is null when nothing is selected, and the parameter view then stays
            // empty.
            Device dev = listBoxDevices.SelectedItem as Device;
            if (dev == null) return;
            foreach (Param par in dev.allParam)
            {
                listViewParams.Items.Add(new ListViewItem(new string[] { par.name, par.value }));
            }
        }

        private void buttonOtherDevice_Click(object sender, EventArgs e)
        {
            Device dev = listBoxDevices.SelectedItem as Device;
            if (dev == null) return;
            // The using block disposes the modal dialog once ShowDialog returns.
            using (OtherDeviceDialog dialog = new OtherDeviceDialog(dev.AccessIP.value))
            {
                dialog.ShowDialog(this);
            }
        }

        private void comboBoxLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            Localizer.ml_UseCulture(new CultureInfo((string)comboBoxLanguage.SelectedItem));
            // The broadcast relabels every subscribed window, this one included through
            // ml_UpdateControls.
            MLRuntime.MLRuntime.BroadcastLanguageChanged();
        }

        protected virtual void ml_UpdateControls()
        {
            this.Text = Localizer.ml_string(1, "Network Discovery");
            buttonSearch.Text = Localizer.ml_string(2, "Search");
            buttonOtherDevice.Text = Localizer.ml_string(34, "Access from other device");
            columnHeaderName.Text = Localizer.ml_string(3, "Field");
            columnHeaderValue.Text = Localizer.ml_string(4, "Value");
        }

        public void MainForm_Disposed(object sender, EventArgs e)
        {
            // A new delegate for the same method and target is equal to the subscribed one, so
            // this removes it.
            MLRuntime.MLRuntime.LanguageChanged -= new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
        }
    }
}
