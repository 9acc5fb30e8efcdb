using System.Drawing;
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
            this.lblStepHeader = new Label();
            this.lstConnectionTypes = new ListBox();
            this.lblDescription = new Label();
            this.SuspendLayout();
            // 
            // lblStepHeader
            // 
            this.lblStepHeader.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblStepHeader.Location = new Point(0, 0);
            this.lblStepHeader.Name = "lblStepHeader";
            this.lblStepHeader.Size = new Size(420, 22);
            this.lblStepHeader.Text = "Select the type of the new connection:";
            // 
            // lstConnectionTypes
            // 
            this.lstConnectionTypes.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lstConnectionTypes.IntegralHeight = false;
            this.lstConnectionTypes.Location = new Point(0, 30);
            this.lstConnectionTypes.Name = "lstConnectionTypes";
            this.lstConnectionTypes.Size = new Size(420, 200);
            this.lstConnectionTypes.SelectedIndexChanged += new System.EventHandler(this.OnSelectedConnectionTypeChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblDescription.Location = new Point(0, 240);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new Size(420, 60);
            // 
            // ConnectionTypeSelectionStep
            // 
            this.Controls.Add(this.lblStepHeader);
            this.Controls.Add(this.lstConnectionTypes);
            this.Controls.Add(this.lblDescription);
            this.Name = "ConnectionTypeSelectionStep";
            this.NextStepId = "ConnectionParametersStep";
            this.Size = new Size(440, 400);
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
