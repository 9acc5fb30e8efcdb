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
            this.lblScanParameters = new System.Windows.Forms.Label();
            this.dgvScanParameters = new System.Windows.Forms.DataGridView();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new Nokia.CareSuite.WinForms.Controls.XEditorDataGridViewColumn();
            this.btnScan = new System.Windows.Forms.Button();
            this.lvDevices = new System.Windows.Forms.ListView();
            this.colProductType = new System.Windows.Forms.ColumnHeader();
            this.colParameters = new System.Windows.Forms.ColumnHeader();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvScanParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // lblScanParameters
            // 
            this.lblScanParameters.AutoSize = true;
            this.lblScanParameters.Location = new System.Drawing.Point(12, 12);
            this.lblScanParameters.Name = "lblScanParameters";
            this.lblScanParameters.TabIndex = 0;
            this.lblScanParameters.Text = "Scan parameters:";
            // 
            // dgvScanParameters
            // 
            this.dgvScanParameters.AllowUserToAddRows = false;
            this.dgvScanParameters.AllowUserToDeleteRows = false;
            this.dgvScanParameters.AllowUserToResizeRows = false;
            this.dgvScanParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvScanParameters.BackgroundColor = System.Drawing.Color.White;
            this.dgvScanParameters.ColumnHeadersVisible = false;
            this.dgvScanParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameColumn,
            this.ValueColumn});
            this.dgvScanParameters.Location = new System.Drawing.Point(12, 32);
            this.dgvScanParameters.MultiSelect = false;
            this.dgvScanParameters.Name = "dgvScanParameters";
            this.dgvScanParameters.RowHeadersVisible = false;
            this.dgvScanParameters.Size = new System.Drawing.Size(340, 70);
            this.dgvScanParameters.TabIndex = 1;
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
            this.btnScan.Location = new System.Drawing.Point(362, 32);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(80, 28);
            this.btnScan.TabIndex = 2;
            this.btnScan.Text = "&Scan";
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // lvDevices
            // 
            this.lvDevices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colProductType,
            this.colParameters});
            this.lvDevices.FullRowSelect = true;
            this.lvDevices.HideSelection = false;
            this.lvDevices.Location = new System.Drawing.Point(12, 112);
            this.lvDevices.MultiSelect = false;
            this.lvDevices.Name = "lvDevices";
            this.lvDevices.Size = new System.Drawing.Size(430, 160);
            this.lvDevices.TabIndex = 3;
            this.lvDevices.View = System.Windows.Forms.View.Details;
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
            this.lblStatus.Location = new System.Drawing.Point(12, 280);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(430, 20);
            this.lblStatus.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(276, 308);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(362, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // ScanDevicesDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(454, 348);
            this.Controls.Add(this.lblScanParameters);
            this.Controls.Add(this.dgvScanParameters);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.lvDevices);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanDevicesDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan Devices";
            this.Shown += new System.EventHandler(this.btnScan_Click);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScanDevicesDialog_FormClosed);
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
