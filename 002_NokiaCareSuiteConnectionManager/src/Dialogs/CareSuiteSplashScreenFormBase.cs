using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nokia.CareSuite.ConnectionManager.Dialogs
{
    /// <summary>
    /// The base of the Care Suite's splash screen forms: a borderless form over its background image
    /// with a status message, which fades away when the application has started.
    /// The form runs on the splash screen thread; <see cref="CareSuiteSplashScreen"/> calls it through Invoke.
    /// </summary>
    public class CareSuiteSplashScreenFormBase : Form
    {
        #region Fields

        private const double FadeStep = 0.1;

        private readonly Label m_MessageLabel;
        private readonly Timer m_FadeTimer;

        #endregion

        /// <summary>
        /// Gets the handle of the form on the thread that owns it.
        /// </summary>
        public delegate IntPtr GetHandleInvoker();

        /// <summary>
        /// Initializes a new instance of the <see cref="CareSuiteSplashScreenFormBase"/> class.
        /// </summary>
        public CareSuiteSplashScreenFormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackgroundImageLayout = ImageLayout.None;

            m_MessageLabel = new Label();
            m_MessageLabel.Dock = DockStyle.Bottom;
            m_MessageLabel.BackColor = Color.Transparent;
            m_MessageLabel.Padding = new Padding(12, 0, 0, 0);
            m_MessageLabel.Height = 48;
            Controls.Add(m_MessageLabel);

            m_FadeTimer = new Timer();
            m_FadeTimer.Interval = 50;
            m_FadeTimer.Tick += OnFadeTimerTick;
        }

        #region Methods

        /// <summary>
        /// Shows a status message on the splash screen.
        /// </summary>
        public void SplashScreenMessage(string message)
        {
            m_MessageLabel.Text = message;
            m_MessageLabel.Refresh();
        }

        /// <summary>
        /// Fades the form away and closes it.
        /// </summary>
        public void FadeAway()
        {
            m_FadeTimer.Start();
        }

        /// <summary>
        /// Gets the handle of the form.
        /// </summary>
        public IntPtr GetHandle()
        {
            return Handle;
        }

        private void OnFadeTimerTick(object sender, EventArgs e)
        {
            if (Opacity > FadeStep)
            {
                Opacity -= FadeStep;
            }
            else
            {
                m_FadeTimer.Stop();
                Close();
            }
        }

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            base.OnBackgroundImageChanged(e);
            if (BackgroundImage != null)
            {
                ClientSize = BackgroundImage.Size;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_FadeTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
