using System.Windows.Forms;

namespace Nokia.CareSuite.ConnectionManager.Wizard.Pages
{
    partial class FinishStep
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
            this.txtSummary = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblStepHeader
            // 
            this.lblStepHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblStepHeader.Location = new System.Drawing.Point(0, 0);
            this.lblStepHeader.Name = "lblStepHeader";
            this.lblStepHeader.Size = new System.Drawing.Size(420, 22);
            this.lblStepHeader.TabIndex = 0;
            this.lblStepHeader.Text = "Click Finish to add this connection:";
            // 
            // txtSummary
            // 
            this.txtSummary.BackColor = System.Drawing.Color.White;
            this.txtSummary.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtSummary.Location = new System.Drawing.Point(0, 30);
            this.txtSummary.Multiline = true;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.ReadOnly = true;
            this.txtSummary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSummary.Size = new System.Drawing.Size(420, 260);
            this.txtSummary.TabIndex = 1;
            // 
            // FinishStep
            // 
            this.Controls.Add(this.lblStepHeader);
            this.Controls.Add(this.txtSummary);
            this.Name = "FinishStep";
            this.PreviousStepId = "ConnectionParametersStep";
            this.Size = new System.Drawing.Size(440, 400);
            this.StepHeaderLabel = "Finish";
            this.StepId = "FinishStep";
            this.StepProgressLabel = "Finish";
            this.ResumeLayout(false);

        }

        #endregion

        private Label lblStepHeader;
        private TextBox txtSummary;
    }
}
