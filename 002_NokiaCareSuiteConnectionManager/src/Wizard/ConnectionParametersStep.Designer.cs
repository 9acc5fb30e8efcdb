using System.Windows.Forms;
using Nokia.CareSuite.ConnectionManager.Dialogs;
using Nokia.CareSuite.WinForms.Controls;
using Nokia.CareSuite.WinForms.Forms;
namespace Nokia.CareSuite.ConnectionManager.Wizard
{
	partial class ConnectionParametersStep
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
			this.StepStateChanged -= new System.EventHandler<Nokia.CareSuite.WinForms.Wizard.StepStateChangedEventArgs>(this.ConnectionParametersStep_StepStateChanged);
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			Nokia.CareSuite.WinForms.Controls.StringDataModel stringDataModel1 = new Nokia.CareSuite.WinForms.Controls.StringDataModel();
			this.tblRoot = new System.Windows.Forms.TableLayoutPanel();
			this.checkBoxPairWithServiceAdapter = new System.Windows.Forms.CheckBox();
			this.lblStepHeader = new System.Windows.Forms.Label();
			this.lblConnectionName = new System.Windows.Forms.Label();
			this.dgvParameters = new System.Windows.Forms.DataGridView();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ValueColumn = new Nokia.CareSuite.WinForms.Controls.XEditorDataGridViewColumn();
			this.chkShowAdvancedParameters = new System.Windows.Forms.CheckBox();
			this.btnScan = new System.Windows.Forms.Button();
			this.txtConnectionName = new System.Windows.Forms.TextBox();
			this.colHeaderParameterName = new System.Windows.Forms.ColumnHeader();
			this.colHeaderParameterValue = new System.Windows.Forms.ColumnHeader();
			this.tblRoot.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).BeginInit();
			this.SuspendLayout();
			// 
			// tblRoot
			// 
			this.tblRoot.AutoSize = true;
			this.tblRoot.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tblRoot.ColumnCount = 2;
			this.tblRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblRoot.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tblRoot.Controls.Add(this.checkBoxPairWithServiceAdapter, 0, 5);
			this.tblRoot.Controls.Add(this.lblStepHeader, 0, 0);
			this.tblRoot.Controls.Add(this.lblConnectionName, 0, 1);
			this.tblRoot.Controls.Add(this.dgvParameters, 0, 2);
			this.tblRoot.Controls.Add(this.chkShowAdvancedParameters, 0, 4);
			this.tblRoot.Controls.Add(this.btnScan, 1, 3);
			this.tblRoot.Controls.Add(this.txtConnectionName, 1, 1);
			this.tblRoot.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.tblRoot.Location = new System.Drawing.Point(0, 0);
			this.tblRoot.Margin = new System.Windows.Forms.Padding(0);
			this.tblRoot.Name = "tblRoot";
			this.tblRoot.RowCount = 5;
			this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblRoot.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tblRoot.Size = new System.Drawing.Size(278, 354);
			this.tblRoot.TabIndex = 0;
			// 
			// checkBoxPairWithServiceAdapter
			// 
			this.checkBoxPairWithServiceAdapter.BackColor = System.Drawing.Color.White;
			this.tblRoot.SetColumnSpan(this.checkBoxPairWithServiceAdapter, 2);
			this.checkBoxPairWithServiceAdapter.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.checkBoxPairWithServiceAdapter.Location = new System.Drawing.Point(0, 210);
			this.checkBoxPairWithServiceAdapter.Margin = new System.Windows.Forms.Padding(0);
			this.checkBoxPairWithServiceAdapter.Name = "checkBoxPairWithServiceAdapter";
			this.checkBoxPairWithServiceAdapter.Size = new System.Drawing.Size(147, 19);
			this.checkBoxPairWithServiceAdapter.TabIndex = 8;
			this.checkBoxPairWithServiceAdapter.Text = "&Pair with service adapter";
			this.checkBoxPairWithServiceAdapter.UseVisualStyleBackColor = false;
			// 
			// lblStepHeader
			// 
			this.tblRoot.SetColumnSpan(this.lblStepHeader, 2);
			this.lblStepHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblStepHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblStepHeader.Location = new System.Drawing.Point(0, 0);
			this.lblStepHeader.Margin = new System.Windows.Forms.Padding(0, 0, 0, 8);
			this.lblStepHeader.Name = "lblStepHeader";
			this.lblStepHeader.Size = new System.Drawing.Size(360, 22);
			this.lblStepHeader.TabIndex = 0;
			// 
			// lblConnectionName
			// 
			this.lblConnectionName.AutoSize = true;
			this.lblConnectionName.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblConnectionName.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.lblConnectionName.Location = new System.Drawing.Point(0, 30);
			this.lblConnectionName.Margin = new System.Windows.Forms.Padding(0);
			this.lblConnectionName.Name = "lblConnectionName";
			this.lblConnectionName.Size = new System.Drawing.Size(110, 15);
			this.lblConnectionName.TabIndex = 1;
			this.lblConnectionName.Text = "Connection Name:";
			// 
			// dgvParameters
			// 
			this.dgvParameters.AllowUserToAddRows = false;
			this.dgvParameters.AllowUserToDeleteRows = false;
			this.dgvParameters.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
			this.dgvParameters.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.dgvParameters.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvParameters.BackgroundColor = System.Drawing.Color.White;
			this.dgvParameters.BorderStyle = System.Windows.Forms.BorderStyle.None;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvParameters.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dgvParameters.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvParameters.ColumnHeadersVisible = false;
			this.dgvParameters.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameColumn,
            this.ValueColumn});
			this.tblRoot.SetColumnSpan(this.dgvParameters, 2);
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvParameters.DefaultCellStyle = dataGridViewCellStyle3;
			this.dgvParameters.Dock = System.Windows.Forms.DockStyle.Left;
			this.dgvParameters.EnableHeadersVisualStyles = false;
			this.dgvParameters.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.dgvParameters.Location = new System.Drawing.Point(0, 59);
			this.dgvParameters.Margin = new System.Windows.Forms.Padding(0);
			this.dgvParameters.MultiSelect = false;
			this.dgvParameters.Name = "dgvParameters";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvParameters.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
			this.dgvParameters.RowHeadersVisible = false;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.White;
			dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			dataGridViewCellStyle5.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(122)))), ((int)(((byte)(190)))), ((int)(((byte)(223)))));
			dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
			this.dgvParameters.RowsDefaultCellStyle = dataGridViewCellStyle5;
			this.dgvParameters.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dgvParameters.Size = new System.Drawing.Size(244, 100);
			this.dgvParameters.StandardTab = true;
			this.dgvParameters.TabIndex = 3;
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
			stringDataModel1.Value = ConnectionManagerResources.UserFriendlyConnectionState_Free;
			this.ValueColumn.DataModel = stringDataModel1;
			this.ValueColumn.HeaderText = "Value";
			this.ValueColumn.Name = "ValueColumn";
			// 
			// chkShowAdvancedParameters
			// 
			this.tblRoot.SetColumnSpan(this.chkShowAdvancedParameters, 2);
			this.chkShowAdvancedParameters.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.chkShowAdvancedParameters.Location = new System.Drawing.Point(0, 192);
			this.chkShowAdvancedParameters.Margin = new System.Windows.Forms.Padding(0);
			this.chkShowAdvancedParameters.Name = "chkShowAdvancedParameters";
			this.chkShowAdvancedParameters.Size = new System.Drawing.Size(166, 18);
			this.chkShowAdvancedParameters.TabIndex = 6;
			this.chkShowAdvancedParameters.Text = "S&how Advanced Parameters";
			this.chkShowAdvancedParameters.UseVisualStyleBackColor = true;
			this.chkShowAdvancedParameters.Visible = false;
			// 
			// btnScan
			// 
			this.btnScan.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.btnScan.Location = new System.Drawing.Point(165, 159);
			this.btnScan.Margin = new System.Windows.Forms.Padding(55, 0, 15, 0);
			this.btnScan.Name = "btnScan";
			this.btnScan.Size = new System.Drawing.Size(81, 33);
			this.btnScan.TabIndex = 7;
			this.btnScan.Text = "&Scan...";
			this.btnScan.UseVisualStyleBackColor = true;
			this.btnScan.Visible = false;
			this.btnScan.Click += new System.EventHandler(this.btnScan_Click_1);
			// 
			// txtConnectionName
			// 
			this.txtConnectionName.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.txtConnectionName.Location = new System.Drawing.Point(110, 30);
			this.txtConnectionName.Margin = new System.Windows.Forms.Padding(0, 0, 0, 9);
			this.txtConnectionName.Name = "txtConnectionName";
			this.txtConnectionName.Size = new System.Drawing.Size(125, 20);
			this.txtConnectionName.TabIndex = 2;
			this.txtConnectionName.TextChanged += new System.EventHandler(this.OnConnectionNameTextChanged);
			// 
			// colHeaderParameterName
			// 
			this.colHeaderParameterName.Text = "Parameter";
			this.colHeaderParameterName.Width = 6;
			// 
			// colHeaderParameterValue
			// 
			this.colHeaderParameterValue.Text = "Value";
			this.colHeaderParameterValue.Width = 83;
			// 
			// ConnectionParametersStep
			// 
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.tblRoot);
			this.Name = "ConnectionParametersStep";
			this.NextStepId = "FinishStep";
			this.PreviousStepId = "ConnectionTypeSelectionStep";
			this.Size = new System.Drawing.Size(450, 539);
			this.StepId = "ConnectionParametersStep";
			this.tblRoot.ResumeLayout(false);
			this.tblRoot.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgvParameters)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private TableLayoutPanel tblRoot;
		private Label lblStepHeader;
		private Label lblConnectionName;
		private DataGridView dgvParameters;
		private DataGridViewTextBoxColumn NameColumn;
		private XEditorDataGridViewColumn ValueColumn;
		private TextBox txtConnectionName;
		private ColumnHeader colHeaderParameterName;
		private ColumnHeader colHeaderParameterValue;
		private CheckBox chkShowAdvancedParameters;
		private Button btnScan;
		private CheckBox checkBoxPairWithServiceAdapter;

	}
}
