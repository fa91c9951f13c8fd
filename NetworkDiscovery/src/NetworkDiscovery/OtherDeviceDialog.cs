/*
 * Dialog showing the address another device should open in its web browser. The ip constructor
 * puts that address in a read-only box, loads an icon if one is present and sets a grey
 * background. The parameterless constructor subscribes to the static language-change event to
 * relabel the form, and unsubscribes when disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using MLRuntime;
using System.Windows.Forms.VisualStyles;

namespace NetworkDiscovery
{
    public partial class OtherDeviceDialog : Form
    {
        private RichTextBox richTextBoxInfo;
        private RichTextBox richTextBoxIP;
        private Button buttonExit;
        private PictureBox pictureBox1;

        public OtherDeviceDialog()
        {
            InitializeComponent();
            // Only this constructor subscribes, so only dialogs built this way relabel when the
            // language changes.
            MLRuntime.MLRuntime.LanguageChanged += new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
            this.Disposed += new EventHandler(OtherDeviceDialog_Disposed);
        }

        public OtherDeviceDialog(string ip)
        {
            InitializeComponent();

            richTextBoxIP.Text = ip;

            // The path is relative, so it is resolved against the process's current working
            // directory.
            if (File.Exists("AppIcon.ico"))
            {
                this.Icon = new Icon("AppIcon.ico");
            }

            this.BackColor = Color.FromArgb(227, 227, 227);
            this.richTextBoxInfo.BackColor = Color.FromArgb(227, 227, 227);
            this.richTextBoxIP.BackColor = Color.FromArgb(227, 227, 227);
        }


        private void buttonExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected virtual void ml_UpdateControls()
        {
            this.Text = MultiLang.Localizer.ml_string(34, "Access from other device");
            buttonExit.Text = MultiLang.Localizer.ml_string(37, "OK");
            this.richTextBoxInfo.Lines[0] = MultiLang.Localizer.ml_string(35, "Enter the following address in your device's web browser:");
            this.richTextBoxInfo.Text = MultiLang.Localizer.ml_string(35, "Enter the following address in your device's web browser:");
        }

        /// <summary>
        /// Removing the handler stops the static event from keeping this disposed form reachable;
        /// an equal delegate on the same method and instance is enough to remove it.
        /// </summary>
        public void OtherDeviceDialog_Disposed(object sender, EventArgs e)
        {
            MLRuntime.MLRuntime.LanguageChanged -= new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
        }

        private void OtherDeviceDialog_Resize(object sender, EventArgs e)
        {
            // Keeps the info box 100 pixels narrower than the form; only its width changes.
            richTextBoxInfo.Size = new Size(this.Size.Width - 100, richTextBoxInfo.Size.Height);
        }
    }
}
