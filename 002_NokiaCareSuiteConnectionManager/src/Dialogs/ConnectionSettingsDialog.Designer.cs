using System.Drawing;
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
            this.lblConnectionName = new Label();
            this.txtConnectionName = new TextBox();
            this.lblConnectionType = new Label();
            this.lblConnectionTypeValue = new Label();
            this.dgvParameters = new DataGridView();
            this.NameColumn = new DataGridViewTextBoxColumn();
            this.ValueColumn = new XEditorDataGridViewColumn();
            this.chkPairWithServiceAdapter = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).BeginInit();
            this.SuspendLayout();
            // 
            // lblConnectionName
            // 
            this.lblConnectionName.AutoSize = true;
            this.lblConnectionName.Location = new Point(12, 15);
            this.lblConnectionName.Name = "lblConnectionName";
            this.lblConnectionName.Text = "Connection Name:";
            // 
            // txtConnectionName
            // 
            this.txtConnectionName.Location = new Point(140, 12);
            this.txtConnectionName.Name = "txtConnectionName";
            this.txtConnectionName.Size = new Size(250, 20);
            // 
            // lblConnectionType
            // 
            this.lblConnectionType.AutoSize = true;
            this.lblConnectionType.Location = new Point(12, 44);
            this.lblConnectionType.Name = "lblConnectionType";
            this.lblConnectionType.Text = "Connection Type:";
            // 
            // lblConnectionTypeValue
            // 
            this.lblConnectionTypeValue.AutoSize = true;
            this.lblConnectionTypeValue.Location = new Point(140, 44);
            this.lblConnectionTypeValue.Name = "lblConnectionTypeValue";
            // 
            // dgvParameters
            // 
            this.dgvParameters.AllowUserToAddRows = false;
            this.dgvParameters.AllowUserToDeleteRows = false;
            this.dgvParameters.AllowUserToResizeRows = false;
            this.dgvParameters.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParameters.BackgroundColor = Color.White;
            this.dgvParameters.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParameters.Columns.AddRange(new DataGridViewColumn[] {
            this.NameColumn,
            this.ValueColumn});
            this.dgvParameters.Location = new Point(12, 72);
            this.dgvParameters.MultiSelect = false;
            this.dgvParameters.Name = "dgvParameters";
            this.dgvParameters.RowHeadersVisible = false;
            this.dgvParameters.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvParameters.Size = new Size(378, 180);
            this.dgvParameters.CellEnter += new DataGridViewCellEventHandler(this.dgvParameters_CellEnter);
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
            this.chkPairWithServiceAdapter.Location = new Point(12, 262);
            this.chkPairWithServiceAdapter.Name = "chkPairWithServiceAdapter";
            this.chkPairWithServiceAdapter.Text = "&Pair with service adapter";
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(224, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(80, 28);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(310, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "Cancel";
            // 
            // ConnectionSettingsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(402, 336);
            this.Controls.Add(this.lblConnectionName);
            this.Controls.Add(this.txtConnectionName);
            this.Controls.Add(this.lblConnectionType);
            this.Controls.Add(this.lblConnectionTypeValue);
            this.Controls.Add(this.dgvParameters);
            this.Controls.Add(this.chkPairWithServiceAdapter);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionSettingsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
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
