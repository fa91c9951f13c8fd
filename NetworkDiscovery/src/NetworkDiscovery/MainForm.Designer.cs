using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetworkDiscovery
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        private Button buttonSearch;
        private Button buttonOtherDevice;
        private ComboBox comboBoxLanguage;
        private ListBox listBoxDevices;
        private ListView listViewParams;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderValue;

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
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonOtherDevice = new System.Windows.Forms.Button();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.listBoxDevices = new System.Windows.Forms.ListBox();
            this.listViewParams = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            //
            // buttonSearch
            //
            this.buttonSearch.Location = new System.Drawing.Point(12, 12);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(120, 28);
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            //
            // buttonOtherDevice
            //
            this.buttonOtherDevice.Location = new System.Drawing.Point(144, 12);
            this.buttonOtherDevice.Name = "buttonOtherDevice";
            this.buttonOtherDevice.Size = new System.Drawing.Size(220, 28);
            this.buttonOtherDevice.Click += new System.EventHandler(this.buttonOtherDevice_Click);
            //
            // comboBoxLanguage
            //
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.Location = new System.Drawing.Point(528, 14);
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.Size = new System.Drawing.Size(100, 24);
            this.comboBoxLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguage_SelectedIndexChanged);
            //
            // listBoxDevices
            //
            this.listBoxDevices.Location = new System.Drawing.Point(12, 52);
            this.listBoxDevices.Name = "listBoxDevices";
            this.listBoxDevices.Size = new System.Drawing.Size(220, 300);
            this.listBoxDevices.SelectedIndexChanged += new System.EventHandler(this.listBoxDevices_SelectedIndexChanged);
            //
            // listViewParams
            //
            this.listViewParams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderName, this.columnHeaderValue });
            this.listViewParams.Location = new System.Drawing.Point(244, 52);
            this.listViewParams.Name = "listViewParams";
            this.listViewParams.Size = new System.Drawing.Size(384, 300);
            this.listViewParams.View = System.Windows.Forms.View.Details;
            this.columnHeaderName.Width = 160;
            this.columnHeaderValue.Width = 200;
            //
            // MainForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 364);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.buttonOtherDevice);
            this.Controls.Add(this.comboBoxLanguage);
            this.Controls.Add(this.listBoxDevices);
            this.Controls.Add(this.listViewParams);
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
