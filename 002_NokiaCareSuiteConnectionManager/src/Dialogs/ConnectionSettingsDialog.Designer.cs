using System.Windows.Forms;
using Nokia.CareSuite.WinForms.Controls;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    partial class ConnectionSettingsDialog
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
            this.lblConnectionName = new System.Windows.Forms.Label();
            this.txtConnectionName = new System.Windows.Forms.TextBox();
            this.lblConnectionType = new System.Windows.Forms.Label();
            this.lblConnectionTypeValue = new System.Windows.Forms.Label();
            this.dgvParameters = new System.Windows.Forms.DataGridView();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValueColumn = new Nokia.CareSuite.WinForms.Controls.XEditorDataGridViewColumn();
            this.chkPairWithServiceAdapter = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // lblConnectionName
            // 
            this.lblConnectionName.AutoSize = true;
            this.lblConnectionName.Location = new System.Drawing.Point(12, 15);
            this.lblConnectionName.Name = "lblConnectionName";
            this.lblConnectionName.TabIndex = 0;
            this.lblConnectionName.Text = "Connection Name:";
            // 
            // txtConnectionName
            // 
            this.txtConnectionName.Location = new System.Drawing.Point(140, 12);
            this.txtConnectionName.Name = "txtConnectionName";
            this.txtConnectionName.Size = new System.Drawing.Size(250, 20);
            this.txtConnectionName.TabIndex = 1;
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.AutoSize = true;
            this.lblConnectionType.Location = new System.Drawing.Point(12, 44);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.TabIndex = 2;
            this.lblConnectionType.Text = "Connection Type:";
            // 
            // lblConnectionTypeValue
            // 
            this.lblConnectionTypeValue.AutoSize = true;
            this.lblConnectionTypeValue.Location = new System.Drawing.Point(140, 44);
            this.lblConnectionTypeValue.Name = "lblConnectionTypeValue";
            this.lblConnectionTypeValue.TabIndex = 3;
            // 
            // dgvParameters
            // 
            this.dgvParameters.AllowUserToAddRows = false;
            this.dgvParameters.AllowUserToDeleteRows = false;
            this.dgvParameters.AllowUserToResizeRows = false;
            this.dgvParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParameters.BackgroundColor = System.Drawing.Color.White;
            this.dgvParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameColumn,
            this.ValueColumn});
            this.dgvParameters.Location = new System.Drawing.Point(12, 72);
            this.dgvParameters.MultiSelect = false;
            this.dgvParameters.Name = "dgvParameters";
            this.dgvParameters.RowHeadersVisible = false;
            this.dgvParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvParameters.Size = new System.Drawing.Size(378, 180);
            this.dgvParameters.TabIndex = 4;
            this.dgvParameters.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParameters_CellEnter);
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
            // chkPairWithServiceAdapter
            // 
            this.chkPairWithServiceAdapter.AutoSize = true;
            this.chkPairWithServiceAdapter.Location = new System.Drawing.Point(12, 262);
            this.chkPairWithServiceAdapter.Name = "chkPairWithServiceAdapter";
            this.chkPairWithServiceAdapter.TabIndex = 5;
            this.chkPairWithServiceAdapter.Text = "&Pair with service adapter";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(224, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(310, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // 
            // ConnectionSettingsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(402, 336);
            this.Controls.Add(this.lblConnectionName);
            this.Controls.Add(this.txtConnectionName);
            this.Controls.Add(this.lblConnectionType);
            this.Controls.Add(this.lblConnectionTypeValue);
            this.Controls.Add(this.dgvParameters);
            this.Controls.Add(this.chkPairWithServiceAdapter);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionSettingsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connection Settings";
            ((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblConnectionName;
        private TextBox txtConnectionName;
        private Label lblConnectionType;
        private Label lblConnectionTypeValue;
        private DataGridView dgvParameters;
        private DataGridViewTextBoxColumn NameColumn;
        private XEditorDataGridViewColumn ValueColumn;
        private CheckBox chkPairWithServiceAdapter;
        private Button btnOK;
        private Button btnCancel;
    }
}
