/*
 * Hosts two views, active connections and advanced configuration, in one panel, and two
 * button-style radio buttons switch between them. fuseController must be set and
 * InitializeConnectionManagerUI called before the form loads. That call creates and initializes
 * both views hidden, and OnLoad then shows the one recorded in m_ButtonStatus; if initialization
 * has not run, no view appears. SwitchView and DeactivateView keep at most one view visible and
 * active, tracked by m_ButtonStatus and m_IsViewActive, and closing the form deactivates the shown
 * view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nokia.CareSuite.ConnectionManager.UserControls;

namespace Nokia.CareSuite.ConnectionManager
{
    /// <summary>
    /// The main window of the Connection Manager. It shows one of its two views, the active connections
    /// (<see cref="DevicesConfiguration"/>) or the advanced configuration (<see cref="AdvancedConfiguration"/>),
    /// and lets the user switch between them.
    /// </summary>
    public class ConnectionManagerUI : Form
    {
        #region Fields

        /// <summary>
        /// The controller of the Fuse service that the views work on; set before InitializeConnectionManagerUI.
        /// </summary>
        [CLSCompliant(false)]
        public FuseController fuseController;

        private DevicesConfiguration m_DevicesConfiguration;
        private AdvancedConfiguration m_AdvancedConfiguration;
        /// <summary>
        /// Starts as ActiveConnections, so that view appears first on load; afterwards it names the
        /// most recently selected view.
        /// </summary>
        private ButtonStatus m_ButtonStatus = ButtonStatus.ActiveConnections;
        /// <summary>
        /// True from the end of SwitchView until the next DeactivateView; together with
        /// m_ButtonStatus it tells DeactivateView which view to hide.
        /// </summary>
        private bool m_IsViewActive;

        private RadioButton buttonActiveConnections;
        private RadioButton buttonAdvancedConfigurations;
        private FlowLayoutPanel flowViewButtons;
        private Panel pnlView;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionManagerUI"/> class.
        /// </summary>
        public ConnectionManagerUI()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Gets the view that is shown.
        /// </summary>
        public ButtonStatus ButtonStatus
        {
            get { return m_ButtonStatus; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draws the copyright line onto the splash screen image.
        /// </summary>
        /// <param name="image">The splash screen image.</param>
        /// <returns>The image with the copyright line.</returns>
        public static Image DrawCopyrights(Image image)
        {
            using (Graphics graphics = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 7.5f))
            {
                // Draws on the given image in place, 12 pixels from the left and 20 above the
                // bottom; for a 300-pixel-high image the line starts at y = 280.
                graphics.DrawString("Copyright \u00a9 Nokia. All rights reserved.", font, Brushes.Black, 12, image.Height - 20);
            }
            return image;
        }

        /// <summary>
        /// Creates the two views on the fuse controller and prepares the one to show first.
        /// </summary>
        /// <param name="cmdLine">The Fuse server URL the Connection Manager was started with.</param>
        public void InitializeConnectionManagerUI(string cmdLine)
        {
            // For example, cmdLine "x" turns the title "Connection Manager" into "Connection
            // Manager - x"; a null or empty value leaves the title unchanged.
            if (!String.IsNullOrEmpty(cmdLine))
            {
                Text += " - " + cmdLine;
            }

            m_DevicesConfiguration = new DevicesConfiguration(fuseController);
            m_AdvancedConfiguration = new AdvancedConfiguration(fuseController);
            // Each view fills the panel and starts hidden, and SwitchView later makes exactly one
            // of them visible.
            foreach (UserControl view in new UserControl[] { m_DevicesConfiguration, m_AdvancedConfiguration })
            {
                view.Dock = DockStyle.Fill;
                view.Visible = false;
                pnlView.Controls.Add(view);
            }
            // Both views are initialized now, while activation and deactivation are left to
            // SwitchView.
            m_DevicesConfiguration.Initialize();
            m_AdvancedConfiguration.Initialize();
        }

        /// <summary>
        /// Hides the shown view and shows the given one.
        /// </summary>
        public void SwitchView(ButtonStatus buttonStatus)
        {
            // Reselecting the shown view does nothing, so clicking the checked button does not
            // deactivate and reactivate it. When no view is active yet, as on load, the same
            // status still goes through.
            if (buttonStatus == m_ButtonStatus && m_IsViewActive)
            {
                return;
            }

            // Must run before m_ButtonStatus changes, because DeactivateView uses the old status
            // to decide which view to hide.
            DeactivateView();
            m_ButtonStatus = buttonStatus;
            // Both buttons have AutoCheck off, so their checked states change only here and stay
            // in step with the shown view, even when SwitchView is called from code.
            buttonActiveConnections.Checked = buttonStatus == ButtonStatus.ActiveConnections;
            buttonAdvancedConfigurations.Checked = buttonStatus == ButtonStatus.AdvancedConfigurations;

            if (buttonStatus == ButtonStatus.ActiveConnections)
            {
                m_DevicesConfiguration.Visible = true;
                m_DevicesConfiguration.Activate();
            }
            else
            {
                m_AdvancedConfiguration.Visible = true;
                m_AdvancedConfiguration.Activate();
            }
            m_IsViewActive = true;
        }

        private void DeactivateView()
        {
            // Returns early when no view is active, so calls from both SwitchView and
            // OnFormClosing never deactivate a view twice.
            if (!m_IsViewActive)
            {
                return;
            }

            if (m_ButtonStatus == ButtonStatus.ActiveConnections)
            {
                m_DevicesConfiguration.Deactivate();
                m_DevicesConfiguration.Visible = false;
            }
            else
            {
                m_AdvancedConfiguration.Deactivate();
                m_AdvancedConfiguration.Visible = false;
            }
            m_IsViewActive = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Null until InitializeConnectionManagerUI has run; in that case no view is shown.
            if (m_DevicesConfiguration != null)
            {
                SwitchView(m_ButtonStatus);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // base.OnFormClosing raises FormClosing, and its handlers may set Cancel; the view is
            // deactivated only when the form will really close, so a cancelled close leaves it
            // active.
            if (!e.Cancel)
            {
                DeactivateView();
            }
        }

        private void OnViewButtonClick(object sender, EventArgs e)
        {
            // Any sender other than buttonActiveConnections selects AdvancedConfigurations.
            SwitchView(sender == buttonActiveConnections ? ButtonStatus.ActiveConnections : ButtonStatus.AdvancedConfigurations);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// pnlView is added before flowViewButtons, so the button strip, later in the collection,
        /// is docked first on the left and the Fill panel takes the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowViewButtons = new FlowLayoutPanel();
            this.buttonActiveConnections = new RadioButton();
            this.buttonAdvancedConfigurations = new RadioButton();
            this.pnlView = new Panel();
            this.flowViewButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowViewButtons
            // 
            this.flowViewButtons.Controls.Add(this.buttonActiveConnections);
            this.flowViewButtons.Controls.Add(this.buttonAdvancedConfigurations);
            this.flowViewButtons.Dock = DockStyle.Left;
            this.flowViewButtons.FlowDirection = FlowDirection.TopDown;
            this.flowViewButtons.Name = "flowViewButtons";
            this.flowViewButtons.Padding = new Padding(6);
            this.flowViewButtons.Width = 170;
            // 
            // buttonActiveConnections
            // 
            this.buttonActiveConnections.Appearance = Appearance.Button;
            this.buttonActiveConnections.AutoCheck = false;
            this.buttonActiveConnections.Name = "buttonActiveConnections";
            this.buttonActiveConnections.Size = new Size(150, 32);
            this.buttonActiveConnections.Text = "Active connections";
            this.buttonActiveConnections.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonActiveConnections.Click += new EventHandler(this.OnViewButtonClick);
            // 
            // buttonAdvancedConfigurations
            // 
            this.buttonAdvancedConfigurations.Appearance = Appearance.Button;
            this.buttonAdvancedConfigurations.AutoCheck = false;
            this.buttonAdvancedConfigurations.Name = "buttonAdvancedConfigurations";
            this.buttonAdvancedConfigurations.Size = new Size(150, 32);
            this.buttonAdvancedConfigurations.Text = "Advanced configuration";
            this.buttonAdvancedConfigurations.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonAdvancedConfigurations.Click += new EventHandler(this.OnViewButtonClick);
            // 
            // pnlView
            // 
            this.pnlView.Dock = DockStyle.Fill;
            this.pnlView.Name = "pnlView";
            // 
            // ConnectionManagerUI
            // 
            this.ClientSize = new Size(860, 560);
            this.Controls.Add(this.pnlView);
            this.Controls.Add(this.flowViewButtons);
            this.MinimumSize = new Size(640, 420);
            this.Name = "ConnectionManagerUI";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Connection Manager";
            this.flowViewButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
