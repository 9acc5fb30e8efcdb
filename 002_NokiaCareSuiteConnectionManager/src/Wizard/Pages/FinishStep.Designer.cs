using System.Drawing;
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
            this.lblStepHeader = new Label();
            this.txtSummary = new TextBox();
            this.SuspendLayout();
            // 
            // lblStepHeader
            // 
            this.lblStepHeader.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblStepHeader.Location = new Point(0, 0);
            this.lblStepHeader.Name = "lblStepHeader";
            this.lblStepHeader.Size = new Size(420, 22);
            this.lblStepHeader.Text = "Click Finish to add this connection:";
            // 
            // txtSummary
            // 
            this.txtSummary.BackColor = Color.White;
            this.txtSummary.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.txtSummary.Location = new Point(0, 30);
            this.txtSummary.Multiline = true;
            this.txtSummary.Name = "txtSummary";
            this.txtSummary.ReadOnly = true;
            this.txtSummary.ScrollBars = ScrollBars.Vertical;
            this.txtSummary.Size = new Size(420, 260);
            // 
            // FinishStep
            // 
            this.Controls.Add(this.lblStepHeader);
            this.Controls.Add(this.txtSummary);
            this.Name = "FinishStep";
            this.PreviousStepId = "ConnectionParametersStep";
            this.Size = new Size(440, 400);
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
