using System.Windows.Forms;

namespace Nokia.CareSuite.ConnectionManager.Wizard.Pages
{
    partial class ConnectionTypeSelectionStep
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStepHeader = new System.Windows.Forms.Label();
            this.lstConnectionTypes = new System.Windows.Forms.ListBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblStepHeader
            // 
            this.lblStepHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStepHeader.Location = new System.Drawing.Point(0, 0);
            this.lblStepHeader.Name = "lblStepHeader";
            this.lblStepHeader.Size = new System.Drawing.Size(420, 22);
            this.lblStepHeader.TabIndex = 0;
            this.lblStepHeader.Text = "Select the type of the new connection:";
            // 
            // lstConnectionTypes
            // 
            this.lstConnectionTypes.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lstConnectionTypes.IntegralHeight = false;
            this.lstConnectionTypes.Location = new System.Drawing.Point(0, 30);
            this.lstConnectionTypes.Name = "lstConnectionTypes";
            this.lstConnectionTypes.Size = new System.Drawing.Size(420, 200);
            this.lstConnectionTypes.TabIndex = 1;
            this.lstConnectionTypes.SelectedIndexChanged += new System.EventHandler(this.OnSelectedConnectionTypeChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblDescription.Location = new System.Drawing.Point(0, 240);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(420, 60);
            this.lblDescription.TabIndex = 2;
            // 
            // ConnectionTypeSelectionStep
            // 
            this.Controls.Add(this.lblStepHeader);
            this.Controls.Add(this.lstConnectionTypes);
            this.Controls.Add(this.lblDescription);
            this.Name = "ConnectionTypeSelectionStep";
            this.NextStepId = "ConnectionParametersStep";
            this.Size = new System.Drawing.Size(440, 400);
            this.StepHeaderLabel = "Connection type";
            this.StepId = "ConnectionTypeSelectionStep";
            this.StepProgressLabel = "Connection type";
            this.ResumeLayout(false);

        }

        #endregion

        private Label lblStepHeader;
        private ListBox lstConnectionTypes;
        private Label lblDescription;
    }
}
