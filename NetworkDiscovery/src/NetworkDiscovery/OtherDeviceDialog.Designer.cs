using System;
using System.Drawing;
using System.Windows.Forms;


namespace NetworkDiscovery
{
    partial class OtherDeviceDialog
    {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OtherDeviceDialog));
            this.richTextBoxInfo = new System.Windows.Forms.RichTextBox();
            this.richTextBoxIP = new System.Windows.Forms.RichTextBox();
            this.buttonExit = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // richTextBoxInfo
            //
            this.richTextBoxInfo.BackColor = System.Drawing.Color.White;
            this.richTextBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.richTextBoxInfo, "richTextBoxInfo");
            this.richTextBoxInfo.Name = "richTextBoxInfo";
            this.richTextBoxInfo.ReadOnly = true;
            //
            // richTextBoxIP
            //
            this.richTextBoxIP.AutoWordSelection = true;
            this.richTextBoxIP.BackColor = System.Drawing.Color.White;
            this.richTextBoxIP.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.richTextBoxIP, "richTextBoxIP");
            this.richTextBoxIP.Name = "richTextBoxIP";
            this.richTextBoxIP.ReadOnly = true;

            //
            // buttonExit
            //
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;

            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);

            //
            // pictureBox1
            //
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            //
            // OtherDeviceDialog
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.richTextBoxIP);
            this.Controls.Add(this.richTextBoxInfo);
            this.Controls.Add(this.pictureBox1);
            this.Name = "OtherDeviceDialog";
            this.Resize += new System.EventHandler(this.OtherDeviceDialog_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
