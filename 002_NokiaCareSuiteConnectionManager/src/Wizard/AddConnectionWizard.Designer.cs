using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.ConnectionManager.Wizard
{
    partial class AddConnectionWizard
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
            this.flpProgress = new FlowLayoutPanel();
            this.lblHeader = new Label();
            this.pnlStep = new Panel();
            this.flpButtons = new FlowLayoutPanel();
            this.btnCancel = new Button();
            this.btnFinish = new Button();
            this.btnNext = new Button();
            this.btnBack = new Button();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpProgress
            // 
            this.flpProgress.BackColor = Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.flpProgress.Dock = DockStyle.Left;
            this.flpProgress.FlowDirection = FlowDirection.TopDown;
            this.flpProgress.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.flpProgress.Name = "flpProgress";
            this.flpProgress.Padding = new Padding(12, 48, 6, 0);
            this.flpProgress.Size = new Size(170, 500);
            // 
            // lblHeader
            // 
            this.lblHeader.Dock = DockStyle.Top;
            this.lblHeader.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Padding = new Padding(12, 12, 0, 0);
            this.lblHeader.Size = new Size(470, 44);
            // 
            // pnlStep
            // 
            this.pnlStep.Dock = DockStyle.Fill;
            this.pnlStep.Name = "pnlStep";
            this.pnlStep.Padding = new Padding(12, 0, 12, 0);
            // 
            // flpButtons
            // 
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnFinish);
            this.flpButtons.Controls.Add(this.btnNext);
            this.flpButtons.Controls.Add(this.btnBack);
            this.flpButtons.Dock = DockStyle.Bottom;
            this.flpButtons.FlowDirection = FlowDirection.RightToLeft;
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.Padding = new Padding(6);
            this.flpButtons.Size = new Size(470, 46);
            // 
            // btnCancel
            // 
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 28);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnFinish
            // 
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new Size(80, 28);
            this.btnFinish.Text = "&Finish";
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            // 
            // btnNext
            // 
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(80, 28);
            this.btnNext.Text = "&Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(80, 28);
            this.btnBack.Text = "< &Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // AddConnectionWizard
            // 
            this.BackColor = Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(640, 500);
            this.Controls.Add(this.pnlStep);
            this.Controls.Add(this.lblHeader);
            this.Controls.Add(this.flpButtons);
            this.Controls.Add(this.flpProgress);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddConnectionWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosed += new FormClosedEventHandler(this.AddConnectionWizard_FormClosed);
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private FlowLayoutPanel flpProgress;
        private Label lblHeader;
        private Panel pnlStep;
        private FlowLayoutPanel flpButtons;
        private Button btnCancel;
        private Button btnFinish;
        private Button btnNext;
        private Button btnBack;
    }
}
