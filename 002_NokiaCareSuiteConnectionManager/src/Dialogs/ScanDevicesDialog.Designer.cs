using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Controls;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    partial class ScanDevicesDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblScanParameters = new Label();
            this.dgvScanParameters = new DataGridView();
            this.NameColumn = new DataGridViewTextBoxColumn();
            this.ValueColumn = new XEditorDataGridViewColumn();
            this.btnScan = new Button();
            this.lvDevices = new ListView();
            this.colProductType = new ColumnHeader();
            this.colParameters = new ColumnHeader();
            this.lblStatus = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScanParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // lblScanParameters
            // 
            this.lblScanParameters.AutoSize = true;
            this.lblScanParameters.Location = new Point(12, 12);
            this.lblScanParameters.Name = "lblScanParameters";
            this.lblScanParameters.Text = "Scan parameters:";
            // 
            // dgvScanParameters
            // 
            this.dgvScanParameters.AllowUserToAddRows = false;
            this.dgvScanParameters.AllowUserToDeleteRows = false;
            this.dgvScanParameters.AllowUserToResizeRows = false;
            this.dgvScanParameters.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvScanParameters.BackgroundColor = Color.White;
            this.dgvScanParameters.ColumnHeadersVisible = false;
            this.dgvScanParameters.Columns.AddRange(new DataGridViewColumn[] {
            this.NameColumn,
            this.ValueColumn});
            this.dgvScanParameters.Location = new Point(12, 32);
            this.dgvScanParameters.MultiSelect = false;
            this.dgvScanParameters.Name = "dgvScanParameters";
            this.dgvScanParameters.RowHeadersVisible = false;
            this.dgvScanParameters.Size = new Size(340, 70);
            // 
            // NameColumn
            // 
            this.NameColumn.HeaderText = "Parameter";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            // 
            // ValueColumn
            // 
            this.ValueColumn.HeaderText = "Value";
            this.ValueColumn.Name = "ValueColumn";
            // 
            // btnScan
            // 
            this.btnScan.Location = new Point(362, 32);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new Size(80, 28);
            this.btnScan.Text = "&Scan";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lvDevices
            // 
            this.lvDevices.Columns.AddRange(new ColumnHeader[] {
            this.colProductType,
            this.colParameters});
            this.lvDevices.FullRowSelect = true;
            this.lvDevices.HideSelection = false;
            this.lvDevices.Location = new Point(12, 112);
            this.lvDevices.MultiSelect = false;
            this.lvDevices.Name = "lvDevices";
            this.lvDevices.Size = new Size(430, 160);
            this.lvDevices.View = View.Details;
            this.lvDevices.SelectedIndexChanged += new System.EventHandler(this.lvDevices_SelectedIndexChanged);
            this.lvDevices.DoubleClick += new System.EventHandler(this.btnOK_Click);
            // 
            // colProductType
            // 
            this.colProductType.Text = "Product type";
            this.colProductType.Width = 110;
            // 
            // colParameters
            // 
            this.colParameters.Text = "Parameters";
            this.colParameters.Width = 300;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(12, 280);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(430, 20);
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new Point(276, 308);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 28);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(362, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "Cancel";
            // 
            // ScanDevicesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(454, 348);
            this.Controls.Add(this.lblScanParameters);
            this.Controls.Add(this.dgvScanParameters);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.lvDevices);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanDevicesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Scan Devices";
            this.Shown += new System.EventHandler(this.btnScan_Click);
            this.FormClosed += new FormClosedEventHandler(this.ScanDevicesDialog_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvScanParameters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblScanParameters;
        private DataGridView dgvScanParameters;
        private DataGridViewTextBoxColumn NameColumn;
        private XEditorDataGridViewColumn ValueColumn;
        private Button btnScan;
        private ListView lvDevices;
        private ColumnHeader colProductType;
        private ColumnHeader colParameters;
        private Label lblStatus;
        private Button btnOK;
        private Button btnCancel;
    }
}
